/*
 * Supplies the client's image lists with fixed index layouts. Each list is built once with a set
 * size and count of empty images, and named constants or helper methods turn an icon kind into a
 * position in the list.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PELDEBEX.Client.Icon
{
    /// <summary>The client's icons. The art is not part of this module: each image is a blank placeholder.</summary>
    internal static class Placeholders
    {
        public static ImageList Create(int size, int count)
        {
            var list = new ImageList { ImageSize = new Size(size, size), ColorDepth = ColorDepth.Depth32Bit };
            for (var i = 0; i < count; i++)
                list.Images.Add(new Bitmap(size, size));
            return list;
        }
    }

    public static class ControlIconList
    {
        public const int Project = 0;
        public const int CustomFields = 1;
        public const int Group = 2;
        public const int Comment = 3;
        private const int FirstStatus = 4;
        /// <summary>
        /// Of the 14 images, status icons take 4 to 8 and priority icons 9 to 13:
        /// GetStatusIconIndex(2) gives 6 and GetPriorityIconIndex(0) gives 9.
        /// </summary>
        private const int FirstPriority = 9;

        public static ImageList ImageList { get; } = Placeholders.Create(16, 14);

        public static int GetStatusIconIndex(int iconIndex) => FirstStatus + iconIndex;

        public static int GetPriorityIconIndex(int iconIndex) => FirstPriority + iconIndex;
    }

    public static class Control32IconList
    {
        public const int Project = 0;

        public static ImageList ImageList { get; } = Placeholders.Create(32, 1);
    }

    public sealed class ShellIconList
    {
        public const int ProjectDefaultCategory = 0;
        private static ShellIconList _instance;

        /// <summary>
        /// Created on the first call and shared after that.
        /// </summary>
        public static ShellIconList InstanceOf() => _instance ?? (_instance = new ShellIconList());

        public ImageList ImageList { get; } = Placeholders.Create(16, 6);

        /// <summary>
        /// Folder icons start right after the default category icon: iconIndex 0 gives 1, and 4
        /// gives 5, the last of the six images.
        /// </summary>
        public int GetFolderIconIndex(int iconIndex) => ProjectDefaultCategory + 1 + iconIndex;
    }
}
