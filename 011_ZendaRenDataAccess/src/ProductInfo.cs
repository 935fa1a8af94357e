namespace ZendaRen.DataAccess
{
    public static class ProductInfo
    {
        public const string ProductName = "ZendaRen";

        /// <summary>
        /// The maker's folder name, as in the task folder and the window titles.
        /// </summary>
        public const string CompanyName = "MelvoVia";
    }
}
