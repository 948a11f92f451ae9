/*
 * Class-level attribute that stores a sale name for a class, read back through SaleName; it starts
 * empty.
 */
using System;

[AttributeUsage(AttributeTargets.Class)]
public class IAPSaleNameAttribute : Attribute
   {
      private string m_sale_name = string.Empty;

      public IAPSaleNameAttribute(string name)
      {
         m_sale_name = name;
      }

      public string SaleName
      {
            get
         {
          return m_sale_name;
         }
      }
   }
