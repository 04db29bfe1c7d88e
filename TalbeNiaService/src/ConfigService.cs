/*
 * Loads the project categories once, at construction, by XML-deserializing a list of
 * ProjectCategory; Categories then returns that same list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using TalbeNia.Shared;

namespace TalbeNia.Service
{
    /// <summary>
    /// The project categories, read from Projects.xml beside the program.
    /// </summary>
    public class ConfigService
    {
        private List<ProjectCategory> _categories;

        public ConfigService()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<ProjectCategory>));

            // The path is built from the application's base directory, not the working directory;
            // if the file is missing or malformed, the constructor throws.
            using (StreamReader reader = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Projects.xml")))
            {
                this._categories = (List<ProjectCategory>)serializer.Deserialize(reader);
            }
        }

        public List<ProjectCategory> Categories
        {
            get { return this._categories; }
        }
    }
}
