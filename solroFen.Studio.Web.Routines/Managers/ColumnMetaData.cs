/*
 * Pairs a required column with its translation, which may be absent (null).
 */
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Routines.Managers
{
    internal class ColumnMetaData
    {
        public required Column Column { get; set; }

        public Translation? Translation { get; set; }
    }
}
