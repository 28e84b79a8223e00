/*
 * Static facade over one shared RateProvider. It reads the rate average for the request's current
 * page, and stores a rate for a page the caller names.
 */
using GarteDor.Layers.Entity.PageItems.Rates;
using GarteDor.Layers.Core.Provider.PageItems;
using GarteDor.Layers.Entity.General;

namespace GarteDor.Layers.Application.Rates
{
    public class RateManager
    {
        private static RateProvider _ratingprovider = new RateProvider();

        public static decimal getRateAvarageByPage() 
        {
            return _ratingprovider.selectRateAvarageByPage(SiteManager.Website.CurrentPage);
        }

        public static void insertRate(Page page, Rate starRate) 
        {
            _ratingprovider.insertRate(page, starRate);
        }
    }
}
