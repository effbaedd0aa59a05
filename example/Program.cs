using System;
using System.IO;
using TorsaRen.Framework.CommWhere;
using TorsaRen.Framework.ORM;
using TorsaRen.Stubs;

namespace TorsaRen.Example
{
    [OrmEntity(Title = "产品")]
    public class Product
    {
        [OrmPK]
        public long Id { get; set; }
        [OrmValue(Title = "名称")]
        public string Name { get; set; }
        [OrmValue(Title = "价格")]
        public decimal Price { get; set; }
    }

    /// <summary>
    /// Maps one entity to the SQL Server stand-in, then adds, updates, queries and deletes rows.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            string file = Path.Combine(Path.GetTempPath(), "torsaren-example.db");
            // Removes the file left by an earlier run so the rows below are the only ones.
            // File.Delete does nothing when the file is absent, so a first run needs no check.
            File.Delete(file);
            OrmPlanar<Product> products = new OrmPlanar<Product>(new SqlServerStubProvider(file));
            products.TryCreateTable();
            products.Add(new Product { Name = "苹果", Price = 3.5m });
            products.Add(new Product { Name = "香蕉", Price = 2m });
            // Kept in a variable so the same object can be changed after Add and handed to Update.
            Product pear = new Product { Name = "梨", Price = 4m };
            products.Add(pear);

            pear.Price = 4.5m;
            products.Update(pear, "Price");
            foreach (Product p in products.Query(new WhereAtomDecimal { Bind = "Price", Compare = eValueCompare.StartsWith, CompareValueLow = 3m, IncludeLow = true }))
            {
                Console.WriteLine(p.Id + " " + p.Name + " " + p.Price);
            }
            products.Delete(new WhereAtomString("Name", "香蕉"));
            Console.WriteLine("left: " + products.GetCount());
        }
    }
}
