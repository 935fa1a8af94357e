namespace ZendaRen.DataAccess
{
    public static class ProductInfo
    {
        public const string ProductName = "ZendaRen";
    }
}
