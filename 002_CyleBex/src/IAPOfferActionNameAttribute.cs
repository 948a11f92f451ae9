/*
 * Class-level attribute that stores a name for an offer action class, read back through OfferName;
 * it starts empty.
 */
using System;

[AttributeUsage(AttributeTargets.Class)]
public class IAPOfferActionNameAttribute : Attribute
   {
      private string m_offer_name = string.Empty;

      public IAPOfferActionNameAttribute(string name)
      {
         m_offer_name = name;
      }

      public string OfferName
      {
	      	get
      	{
		    return m_offer_name;
      	}
      }
   }
