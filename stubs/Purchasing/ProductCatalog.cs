// Stand-in for Unity IAP (UnityEngine.Purchasing): the default product catalogue, filled by the host.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductCatalogItem
    {
        public string id;
        public ProductType type;
    }

    public class ProductCatalog
    {
        private static readonly List<ProductCatalogItem> registered = new List<ProductCatalogItem>();
        internal static int version;

        private readonly List<ProductCatalogItem> products;

        private ProductCatalog(List<ProductCatalogItem> products) { this.products = products; }

        public ICollection<ProductCatalogItem> allProducts => products;

        // Host hook: what the catalogue asset would list, in order.
        public static void Register(string id, ProductType type)
        {
            ProductCatalogItem known = registered.Find(item => item.id == id);
            if (known != null) known.type = type;
            else registered.Add(new ProductCatalogItem { id = id, type = type });
            version++;
        }

        public static ProductCatalog LoadDefaultCatalog() =>
            new ProductCatalog(registered.ConvertAll(item => new ProductCatalogItem { id = item.id, type = item.type }));
    }
}
