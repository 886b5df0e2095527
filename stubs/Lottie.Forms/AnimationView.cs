// Stand-in for the Lottie animation control (assembly Lottie.Forms), which is not served here:
// a plain view that holds the animation file and its settings and plays nothing.
using Xamarin.Forms;

namespace Lottie.Forms
{
    public class AnimationView : View
    {
        public string Animation { get; set; }

        public bool Loop { get; set; }

        public bool AutoPlay { get; set; }
    }
}
