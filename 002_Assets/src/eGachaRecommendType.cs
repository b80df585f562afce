/// <summary>
/// GachaRecommendMaster.RecommendType; equal to GachaController.RECOMMEND_ID_ALL and RECOMMEND_ID_LISTONLY.
/// </summary>
public enum eGachaRecommendType {
	Recommend = 1,
	Hit = 2,
}
