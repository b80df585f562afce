/// <summary>
/// Rarity of a drawn monster on the draw result screen (Scene4_1); also the index into its delaySE.
/// </summary>
public enum kobanzameGachaResultForm {
	rare1 = 0,
	rare2,
	rare3,
	rare4,
	rare5,
}
