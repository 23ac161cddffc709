/*
 * Reads and writes cockpit definition files as JSON and converts between CockpitData and the
 * Cockpit entity. Loading takes two calls: LoadCockpitDataAsync reads and deserializes the file,
 * then LoadCockpitFile builds the entity and names it after the file. Saving goes the other way:
 * SaveCockpit builds the data, which is serialized and written over the existing file. Widgets are
 * dispatched on their runtime type to one of four widget parsers. The teaser is handled before the
 * widget loop and custom properties after it. Reading and writing share one serializer settings
 * object, so both use the same JSON shape.
 */
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing
{
    internal class CockpitParser
    {
        private readonly IFileSystem _fileSystem;
        private readonly TeaserParser _teaserParser;
        private readonly TileParser _tileParser;
        private readonly DonutChartParser _donutChartParser;
        private readonly ClassChartParser _classChartParser;
        private readonly NumericValueChartParser _numericValueChartParser;
        private readonly CustomPropertiesParser _customPropertiesParser;
        private readonly JsonSerializerSettings _serializerSettings;

        public CockpitParser(Project project, IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
            _teaserParser = new TeaserParser(project);
            _tileParser = new TileParser();
            _donutChartParser = new DonutChartParser();
            _classChartParser = new ClassChartParser();
            _numericValueChartParser = new NumericValueChartParser();
            _customPropertiesParser = new CustomPropertiesParser();

            // Output is indented, and members that are null or at their default value are not
            // written. Unknown JSON members are ignored on read. TypeNameHandling.Auto writes a
            // type name only where the runtime type differs from the declared one, which lets the
            // Widgets list come back as TileGroupData, DonutChartData and so on.
            _serializerSettings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore,
                DefaultValueHandling = DefaultValueHandling.Ignore,
                TypeNameHandling = TypeNameHandling.Auto,
                Converters =
                {
                    new BaseTypeConverter()
                }
            };
        }

        public async Task<CockpitData> LoadCockpitDataAsync(FileAsset file)
        {
            var path = _fileSystem.GetAbsolutePath(file);
            // A missing file yields null rather than an exception, so callers must check the
            // result before passing it to LoadCockpitFile.
            if (!File.Exists(path)) return null;

            var text = await File.ReadAllTextAsync(path);
            var cockpitData = JsonConvert.DeserializeObject<CockpitData>(text, _serializerSettings);

            return cockpitData;
        }

        public Cockpit LoadCockpitFile(CockpitData cockpitData, FileAsset file)
        {
            var cockpit = LoadCockpit(cockpitData, file);
            // The cockpit's name comes from the file name without its extension, not from the
            // stored data.
            cockpit.Name = file.NameWithoutExtension;

            return cockpit;
        }

        internal Cockpit LoadCockpit(CockpitData cockpitData, FileAsset file)
        {
            var cockpit = new Cockpit(file);

            // The teaser is loaded before the widgets.
            cockpit.Teaser = _teaserParser.LoadTeaser(cockpitData.Teaser, cockpit);

            foreach (var widgetData in cockpitData.Widgets)
            {
                Widget widget = null;

                // Widget data of any other type matches no case. It stays null and is skipped, so
                // it is absent from the cockpit and not written on a later save.
                switch (widgetData)
                {
                    case TileGroupData tileGroupData:
                        widget = _tileParser.LoadTileGroup(tileGroupData, cockpit);
                        break;

                    case DonutChartData donutChartData:
                        widget = _donutChartParser.LoadDonutChart(donutChartData, cockpit);
                        break;

                    case ClassChartData classChartData:
                        widget = _classChartParser.LoadClassChart(classChartData, cockpit);
                        break;

                    case NumericValueChartData chartData:
                        widget = _numericValueChartParser.LoadNumericValueChart(chartData,cockpit);
                        break;
                }

                if (widget != null)
                {
                    // Width is shared by all widget types, so it is copied here instead of in each
                    // widget parser.
                    widget.Width = widgetData.Width;
                    cockpit.Widgets.Add(widget);
                }
            }

            _customPropertiesParser.LoadCustomProperties(cockpit, cockpitData);

            return cockpit;
        }

        internal void SaveCockpitFile(Cockpit cockpit, FileAsset file)
        {
            var path = _fileSystem.GetAbsolutePath(file);
            // Saving only overwrites a file that already exists. If the path is missing, nothing
            // is written and no error is raised.
            if (!File.Exists(path)) return;

            var text = JsonConvert.SerializeObject(SaveCockpit(cockpit), _serializerSettings);

            File.WriteAllText(path, text);
        }

        internal CockpitData SaveCockpit(Cockpit cockpit)
        {
            // Version is the running entry assembly's version. If there is no entry assembly or
            // version, the value is null and NullValueHandling.Ignore leaves it out of the JSON.
            var cockpitData = new CockpitData
            {
                Teaser = _teaserParser.SaveTeaser(cockpit.Teaser),
                Version = Assembly.GetEntryAssembly()?.GetName().Version?.ToString()
            };

            foreach (var widget in cockpit.Widgets)
            {
                WidgetData widgetData = null;

                // This is the same type dispatch as on load. Widget types without a case are not
                // saved, and their Width is not copied.
                switch (widget)
                {
                    case TileGroup tiles:
                        widgetData = _tileParser.SaveTileGroup(tiles);
                        break;

                    case DonutChart donutChart:
                        widgetData = _donutChartParser.SaveDonutChart(donutChart);
                        break;

                    case ClassChart classChart:
                        widgetData = _classChartParser.SaveClassChart(classChart);
                        break;

                    case NumericValueChart numericValueChart:
                        widgetData = _numericValueChartParser.SaveNumericValueChart(numericValueChart);
                        break;
                }

                if (widgetData != null)
                {
                    widgetData.Width = widget.Width;
                    cockpitData.Widgets.Add(widgetData);
                }
            }

            _customPropertiesParser.SaveCustomProperties(cockpit, cockpitData);

            return cockpitData;
        }
    }
}
