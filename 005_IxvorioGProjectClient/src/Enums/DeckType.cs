namespace Ixvorio.GProject.Client.Enums
{
    /// <summary>
    /// Deck types of GetDeck and SetDeck; the PvP defence deck is 1, as PvpController, scene2_12 and Scene2_13 send it.
    /// </summary>
    public enum DeckType
    {
        PvpDefense = 1,
    }
}
