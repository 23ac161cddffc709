/*
 * Converts a class chart to and from ClassChartData. A class chart is a cockpit chart made of
 * segments, and each segment is bound to a class, an endpoint and an optional filter file. Loading
 * sets the id, title, color and printable flag, then fills the segments, then the buttons through
 * ChartButtonParser, and applies custom properties last. Saving follows the same order. ClassChart
 * and ClassChartData are passed where Chart and ChartData are expected, so button handling is
 * shared with other chart kinds.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing;

internal class ClassChartParser
   {
      private readonly CustomPropertiesParser _customPropertiesParser = new();
      /// <summary>
      /// Despite the field name, segment bindings are classes, resolved with ClassParser.
      /// </summary>
      private readonly ClassParser _bindingParser = new();
      /// <summary>
      /// Segment endpoints go through EndpointParser in both directions.
      /// </summary>
      private readonly EndpointParser _routeParser = new();
	  private readonly ChartButtonParser _chartButtonParser = new();
      
      public ClassChartParser()
      {
      }

      internal ClassChart LoadClassChart(ClassChartData classChartData, Cockpit cockpit)
      {
         var result = new ClassChart(cockpit)
                      {
                         Id = classChartData.Id,
                         Name = classChartData.Title,
                         Color = new Core.Entities.Color { Value = classChartData.Color },
                         IsPrintable = classChartData.IsPrintable
                      };

		  LoadSegments(result, classChartData);
		  _chartButtonParser.LoadButtons(result, classChartData);
		  _customPropertiesParser.LoadCustomProperties(result, classChartData);

		  return result;
      }

      private void LoadSegments(ClassChart classChart, ClassChartData classChartData)
      {
	      // Segments must be a list and are appended in file order; nothing clears
	      // classChart.Segments first.
	      foreach (var binding in classChartData.Segments)
	      {
            // The class is looked up through classChart.Solution, so the cockpit passed to the
            // constructor must already lead to a solution.
            var boltClass = _bindingParser.LoadClass(binding.Binding, classChart.Solution);
            
		     classChart.Segments.Add(new ClassChartSegment(classChart)
		                             {
			                             Id = binding.Id,
			                             Name = binding.Title,
			                             Binding = boltClass,
			                             Endpoint = _routeParser.LoadEndpoint(binding.Endpoint),
                                         FilterFile = binding.FilterFile
		                             });
	      }
      }

      internal ClassChartData SaveClassChart(ClassChart classChart)
      {
	      var classChartData = new ClassChartData
	                       {
		                       Id = classChart.Id,
		                       Title = classChart.Name,
		                       Color = classChart.Color.Value,
		                       IsPrintable = classChart.IsPrintable
	                       };

         SaveSegments(classChart, classChartData);
		  _chartButtonParser.SaveButtons(classChart, classChartData);
		  _customPropertiesParser.SaveCustomProperties(classChart, classChartData);

         return classChartData;
      }

      private void SaveSegments(ClassChart classChart, ClassChartData classChartData)
      {
	      // Segment order in the entity is the order written to the file, and LoadSegments
	      // restores it.
	      foreach (var classChartSegment in classChart.Segments)
	      {
		      classChartData.Segments.Add(new ClassChartSegmentData
		                                  {
			                                  Id = classChartSegment.Id,
			                                  Title = classChartSegment.Name,
			                                  Binding = _bindingParser.SaveClass(classChartSegment.Binding),
			                                  Endpoint = _routeParser.SaveEndpoint(classChartSegment.Endpoint),
                                              FilterFile = classChartSegment.FilterFile
		                                  });
	      }
      }
   }
