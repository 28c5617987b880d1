/*
 * Collects one build's player build timings under snake_case names, which the tests read back as
 * the output's property names, plus a list of per-node rows.
 */
namespace Analytics.Api.Output
{
    /// <summary>
    /// Timings of the main player build sections, in milliseconds.
    /// </summary>
    [AnalyticsTable(1)]
    public class PlayerBuildTimingData
    {
        public string build_event_id { get; }

        public long? build_player { get; set; }

        public long? preprocess_player { get; set; }

        public long? produce_player_script_assemblies { get; set; }

        public long? writing_asset_files { get; set; }

        public long? build_scripts_dlls { get; set; }

        public long? postprocess_built_player { get; set; }

        public NodeTimingData[] node_summary_table { get; set; }

        /// <summary>
        /// Only the event id is fixed here; timings are set later and may stay null, which
        /// DriverTests expects to be left out of the JSON.
        /// </summary>
        public PlayerBuildTimingData(string buildEventId)
        {
            build_event_id = buildEventId;
        }
    }
}
