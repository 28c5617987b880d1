/*
 * Concrete provider that returns the build report, player DAG and Tundra log objects it was
 * constructed with, so all query logic in the base class runs over these fixed instances.
 */
using Analytics.IBP.BuildReport;
using Analytics.IBP.PlayerDag;
using Analytics.IBP.TundraLog;

namespace Analytics.IBP
{
    public class DefaultBuildPipelineDataProvider : BaseBuildPipelineDataProvider
    {
        private readonly BuildReportData _buildReport;
        private readonly PlayerDagData _playerDag;
        private readonly TundraLogData _tundraLog;

        public DefaultBuildPipelineDataProvider(BuildReportData buildReport, PlayerDagData playerDag, TundraLogData tundraLog)
        {
            _buildReport = buildReport;
            _playerDag = playerDag;
            _tundraLog = tundraLog;
        }

        protected override BuildReportData BuildReport => _buildReport;
        protected override PlayerDagData PlayerDag => _playerDag;
        protected override TundraLogData TundraLog => _tundraLog;
    }

}
