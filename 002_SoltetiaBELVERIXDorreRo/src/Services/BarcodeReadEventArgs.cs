using System;
using System.Runtime.CompilerServices;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    public class BarcodeReadEventArgs : EventArgs
    {
        public string strDataBuffer;
        /// <summary>
        /// Barcode symbology.  Example: PDF417, UPC-A, Code 39
        /// </summary>
        public int Symbology;

        /// <summary>
        /// Detail about the symbology.
        /// </summary>
        public int SymbologyDetail;

        /// <summary>
        /// The parameters share the field names, so only the "this." qualifier makes these
        /// assignments reach the fields.
        /// </summary>
        public BarcodeReadEventArgs(string buffer, int Symbology, int SymbologyDetail)
        {
            this.strDataBuffer = buffer;
            this.Symbology = Symbology;
            this.SymbologyDetail = SymbologyDetail;
        }
    }
}
