namespace RibbonUi {
internal sealed partial class RibbonState {
	public static string PresentationPath;
	public static string WorkingFolder;
	public static string ConverterPath;
	public static float ZoomLevel = 1f;
	/// <summary>
	/// Starts at Option1, matching the button that AddControls checks first.
	/// </summary>
	public static RibbonState.OptionKind DisplayMode = RibbonState.OptionKind.Option1;
	public static int RetryCount;
	public static int AutoScale;

	/// <summary>
	/// The eight display modes, one for each option button.
	/// </summary>
	internal enum OptionKind
	{
		Option1,
		Option2,
		Option3,
		Option4,
		Option5,
		Option6,
		Option7,
		Option8
	}
}
}
