namespace VelveTia
{
    /// <summary>
    /// The toolbar's images, from Icons.resx.
    /// </summary>
    internal static class Icons
    {
        private static readonly System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager("VelveTia.Icons", typeof(Icons).Assembly);

        internal static System.Drawing.Bitmap home
        {
            get { return (System.Drawing.Bitmap)resourceManager.GetObject("home"); }
        }
    }
}
