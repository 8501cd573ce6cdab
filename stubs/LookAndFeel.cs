// Stand-in for DevExpress.Skins and DevExpress.LookAndFeel (not served). Skins are not
// reproduced: the program's windows use the plain WinForms look, so these only hold settings.
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.Skins
{
    public static class SkinManager
    {
        /// <summary>No-op: there are no skinned form borders to enable.</summary>
        public static void EnableFormSkins() { }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
        public string SkinName { get; set; }
        public Color SkinMaskColor { get; set; }
        public Color SkinMaskColor2 { get; set; }
        public DefaultBoolean TouchUIMode { get; set; }

        /// <summary>Only records the name: there are no skins to switch to.</summary>
        public void SetSkinStyle(string skinName) { SkinName = skinName; }
    }
}
