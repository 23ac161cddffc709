/*
 * Converts a menu's MenuFilter to and from FilterData, mapping FilterFile to File. Custom
 * properties go through a CustomPropertiesParser that the caller supplies, so several parsers can
 * share one instance.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing
{
    internal class MenuFilterParser
    {
        private readonly CustomPropertiesParser _customPropertiesParser;

        public MenuFilterParser(CustomPropertiesParser customPropertiesParser)
        {
            _customPropertiesParser = customPropertiesParser;
        }

        /// <summary>
        /// The menu is used only as the new filter's owner; Id, Name and File are assigned as
        /// stored.
        /// </summary>
        internal MenuFilter LoadFilter(FilterData filterData, Menu menu)
        {
            MenuFilter menuFilter = new MenuFilter(menu)
            {
                Id = filterData.Id,
                Name = filterData.Name,
                FilterFile = filterData.File
            };
            _customPropertiesParser.LoadCustomProperties(menuFilter, filterData);

            return menuFilter;
        }

        internal FilterData SaveFilter(MenuFilter filter)
        {
            FilterData filterData = new FilterData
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
