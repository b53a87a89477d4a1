public class GlobalValue
{
	// Set by the ad service: 1 shows the more-games button, 2 hides it.
	public static int UITpyeAppear;
	// Set by the ad service: 1 shows the video button.
	public static int VideoAppear;
}
