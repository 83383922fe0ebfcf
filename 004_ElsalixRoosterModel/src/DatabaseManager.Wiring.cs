/*
 * Rewrites one Branch row's input and output node ids through the shared execute helper, under
 * _lock, so the update is logged and, while a capture is running, added to the captured SQL; an
 * unknown branchId changes no row.
 */
namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The branch rows' nodes, as a pasted branch is connected.
    /// </summary>
    public partial class DatabaseManager
    {
        internal void UpdateBranchNodes(uint branchId, uint inputNodeId, uint outputNodeId)
        {
            const string sql = "UPDATE Branch SET InputNodeID = @inputNodeId, OutputNodeID = @outputNodeId WHERE BranchID = @branchId;";

            lock (_lock)
            {
                execute(nameof(UpdateBranchNodes), sql,
                    param("@inputNodeId", inputNodeId),
                    param("@outputNodeId", outputNodeId),
                    param("@branchId", branchId));
            }
        }
    }
}
