/*
 * Event data for one barcode read: the decoded text plus two integer symbology codes, held in
 * public fields set by the constructor.
 */
using System;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    public class BarcodeReadEventArgs:EventArgs
    {
        public string strDataBuffer;
        public int Symbology;
        public int SymbologyDetail;

        public BarcodeReadEventArgs(string buffer, int Symbology, int SymbologyDetail)
        {
            this.strDataBuffer = buffer;
            this.Symbology = Symbology;
            this.SymbologyDetail = SymbologyDetail;
        }

    }
}
