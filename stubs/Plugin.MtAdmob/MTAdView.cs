// Stand-in for the plug-in's banner view: a plain view that holds its ad unit id and shows nothing.
using Xamarin.Forms;

namespace MarcTron.Plugin.Controls
{
    public class MTAdView : View
    {
        public string AdsId { get; set; }
    }
}
