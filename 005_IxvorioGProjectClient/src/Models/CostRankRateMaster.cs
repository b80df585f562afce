namespace Ixvorio.GProject.Client.Models
{
    /// <summary>
    /// コストランク倍率マスター.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class CostRankRateMaster
    {
        /// <summary>
        /// ランク
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        [global::Newtonsoft.Json.JsonProperty("rank")]
        public int Rank { get; set; }

        /// <summary>
        /// 育成基本値
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        [global::Newtonsoft.Json.JsonProperty("training_cost_base")]
        public int TrainingCostBase { get; set; }

        /// <summary>
        /// 進化基本値
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)]
        [global::Newtonsoft.Json.JsonProperty("evolution_cost_base")]
        public int EvolutionCostBase { get; set; }
    }
}
