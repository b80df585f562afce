/// <summary>
/// BannerMaster.DisplayType; Constant is the permanent banner for beginners.
/// </summary>
public enum DisplayType {
	Constant = 1,
}
