// Stands in for DevExpress's look and feel (DevExpress.LookAndFeel) and the skin libraries
// (DevExpress.UserSkins), with only the members that 023 calls. A skin is a name and the colour that
// the ribbon stand-in paints with; the look and feel applies its SkinName once that skin is registered.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        internal static readonly UserLookAndFeel Default = new UserLookAndFeel();
        internal static readonly Dictionary<string, Color> Skins = new Dictionary<string, Color>();

        public string SkinName { get; set; }

        /// <summary>
        /// The colour of the skin that applies; the system's when SkinName names no registered skin.
        /// </summary>
        internal Color BackColor
        {
            get
            {
                lock (Skins)
                    return SkinName != null && Skins.TryGetValue(SkinName, out Color color) ? color : SystemColors.Control;
            }
        }
    }

    /// <summary>
    /// Sets the look and feel of every DevExpress control of the program.
    /// </summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel(IContainer container)
        {
            container.Add(this);
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return UserLookAndFeel.Default; }
        }
    }
}

namespace DevExpress.UserSkins
{
    using DevExpress.LookAndFeel;

    public static class OfficeSkins
    {
        public static void Register()
        {
            lock (UserLookAndFeel.Skins)
            {
                UserLookAndFeel.Skins["Office 2010 Blue"] = Color.FromArgb(207, 221, 238);
            }
        }
    }

    /// <summary>
    /// 023 names none of the bonus skins, so there are none to register here.
    /// </summary>
    public static class BonusSkins
    {
        public static void Register()
        {
        }
    }
}
