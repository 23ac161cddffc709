/*
 * Converts a cockpit filter between stored FilterData and the CockpitFilter entity. It copies the
 * id, the name, and the filter file, which is stored under File. On load the new filter is
 * attached to the given parent item, and in both directions custom properties are passed to the
 * injected CustomPropertiesParser.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.DataClasses;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing
{
    internal class CockpitFilterParser
    {
        private readonly CustomPropertiesParser _customPropertiesParser;

        /// <summary>
        /// The custom properties parser is passed in rather than created, so CockpitActionParser's
        /// instance is reused.
        /// </summary>
        public CockpitFilterParser(CustomPropertiesParser customPropertiesParser)
        {
            _customPropertiesParser = customPropertiesParser;
        }

        internal CockpitFilter LoadFilter(FilterData filterData, CockpitItem parent)
        {
            var filter = new CockpitFilter(parent)
            {
                Id = filterData.Id,
                Name = filterData.Name,
                FilterFile = filterData.File
            };

            _customPropertiesParser.LoadCustomProperties(filter, filterData);

            return filter;
        }

        internal FilterData SaveFilter(CockpitFilter filter)
        {
            var filterData = new FilterData
            {
                Id = filter.Id,
                Name = filter.Name,
                File = filter.FilterFile
            };

            _customPropertiesParser.SaveCustomProperties(filter, filterData);

            return filterData;
        }
    }
}
