/*
 * Exposes the salutation strings "Frau" and "Herr" as read-only properties of a Constants
 * instance.
 */
using System.IO.Compression;
using VALSANO.UniversalDB;

namespace VALSANO.UniversalDB 
{
	internal class Constants 
    {
		private string pStrFrau = "Frau";
		private string pStrHerr = "Herr";

        public Constants() {}
		public string C_STR_Frau {
			get {
				return this.pStrFrau;
			}
		}

		public string C_STR_Herr {
			get {
				return this.pStrHerr;
			}
		}
	}
}
