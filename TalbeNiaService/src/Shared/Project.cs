/*
 * Plain data read from Projects.xml: a Project has a name, and a ProjectCategory has a category
 * name and a list of projects.
 */
using System.Collections.Generic;

namespace TalbeNia.Shared
{
    public class Project
    {
        private string _name;

        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }
    }

    /// <summary>
    /// The projects of one model name.
    /// </summary>
    public class ProjectCategory
    {
        private string _categoryName;
        /// <summary>
        /// Starts empty and has no setter; XmlSerializer fills such a get-only list by adding to
        /// it.
        /// </summary>
        private List<Project> _projects = new List<Project>();

        public string CategoryName
        {
            get { return this._categoryName; }
            set { this._categoryName = value; }
        }

        public List<Project> Projects
        {
            get { return this._projects; }
        }
    }
}
