/*
 * Converts between density-independent pixels and physical pixels using the display density,
 * truncating toward zero; for example, 56 dp at density 2.5 gives 140 px.
 */
using Android.Content;

namespace CyviRo.Android
{
    public class PixelUtils
    {
        public PixelUtils()
        {
        }

        public static int DpToPx(int dp, Context context)
        {
            return (int)(dp * context.Resources.DisplayMetrics.Density);
        }

        public static int PxToDp(int px, Context context)
        {
            return (int)(px / context.Resources.DisplayMetrics.Density);
        }
    }
}
