/*
 * Checks the order and length limit of the recently used list, and checks that a new profile
 * instance sees the same list.
 */
using System.IO;
using System.Linq;
using TalbeNia.Service;
using Xunit;

namespace Tests
{
    public class RecentlyUsedProfileTests
    {
        [Fact]
        public void KeepsTenRecentFilesInOrder()
        {
            string[] files = Enumerable.Range(0, 12).Select(i => Path.GetTempFileName()).ToArray();
            RecentlyUsedProfile profile = new RecentlyUsedProfile();

            foreach (string file in files)
            {
                profile.Insert(file);
            }
            // Files[5] is expected only once, at the front.
            profile.Insert(files[5]);
            File.Delete(files[7]);

            // Twelve inserts leave files 11 down to 2. Re-inserting 5 moves it to the front, and
            // deleting 7 removes it, which leaves nine entries, read back by a fresh instance.
            Assert.Equal(new[] { 5, 11, 10, 9, 8, 6, 4, 3, 2 }.Select(i => files[i]),
                new RecentlyUsedProfile().RecentlyUsedList.Select(f => f.FileName));

            foreach (string file in files)
            {
                File.Delete(file);
            }
        }
    }
}
