/*
 * Carousel item holding an ad provider name and optional sale data, null when omitted, both fixed
 * at construction.
 */
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Data
{
    public class OfferwallElementData : CarouselContentData
    {
        public readonly string AdProvider;
        public readonly OfferwallSale SaleData;
        
        public OfferwallElementData(string adProvider, OfferwallSale saleData = null)
        {
            AdProvider = adProvider;
            SaleData = saleData;
        }
    }
}
