/*
 * The build graph from player.dag.json, read as its array of nodes.
 */
namespace Analytics.IBP.PlayerDag
{
    public class PlayerDagData
    {
        public Node[] Nodes { get; set; }
    }
}
