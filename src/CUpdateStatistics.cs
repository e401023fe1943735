/*
 * Holds update statistics: version text, last-update text and two CUpdateStatisticsNumbers groups.
 */
namespace RalroRix
{
    class CUpdateStatistics
    {
        public string version;
        public string lastupdate;
        public CUpdateStatisticsNumbers softwares;
        public CUpdateStatisticsNumbers developers;

        /// <summary>
        /// Strings start empty and both number groups start null, so callers must check them before
        /// use.
        /// </summary>
        public CUpdateStatistics()
        {
            version = "";
            lastupdate = "";
            softwares = null;
            developers = null;
        }

        public CUpdateStatistics(string version, string lastupdate, 
            CUpdateStatisticsNumbers softwares, CUpdateStatisticsNumbers developers)
        {
            this.version = version;
            this.lastupdate = lastupdate;
            this.softwares = softwares;
            this.developers = developers;
        }
    }
}
