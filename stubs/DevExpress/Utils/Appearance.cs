// Stands in for the appearance settings of DevExpress.Utils, with only the members that 023's tree
// list columns set: whether the text options apply, and the horizontal alignment of the text.
namespace DevExpress.Utils
{
    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }

    public class AppearanceObject
    {
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();

        /// <summary>
        /// The alignment that applies: the text options' when they are used, otherwise Default.
        /// </summary>
        internal HorzAlignment Alignment
        {
            get { return Options.UseTextOptions ? TextOptions.HAlignment : HorzAlignment.Default; }
        }
    }

    public class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }
}
