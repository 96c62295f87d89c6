// Stand-in for FontAwesome.Sharp's IconButton (not served by any package registry here): a plain
// Button with the properties the designer sets; no icon is drawn.
using System.Drawing;
using System.Windows.Forms;

namespace FontAwesome.Sharp
{
    public enum IconChar { None }
    public enum IconFont { Auto }
    public enum FlipOrientation { Normal }

    public class IconButton : Button
    {
        public IconChar IconChar { get; set; }
        public Color IconColor { get; set; }
        public IconFont IconFont { get; set; }
        public int IconSize { get; set; }
        public FlipOrientation Flip { get; set; }
        public double Rotation { get; set; }
    }
}
