/*
 * Copies a chart's buttons to and from ChartData, and each button carries an icon, a class and a
 * cockpit action. Loading appends to chart.Buttons and saving appends to chartData.Buttons, and
 * neither clears the target first, so running either one twice on the same objects duplicates the
 * buttons. Actions go through CockpitActionParser and icons through IconParser.
 */
using System;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing;

internal class ChartButtonParser
   {
      private readonly CockpitActionParser _actionParser = new();
      private readonly IconParser _iconParser = new();
      private readonly CustomPropertiesParser _customPropertiesParser = new();

      public ChartButtonParser()
      {
      }

      internal void LoadButtons(Chart chart, ChartData chartData)
      {
         // chartData.Buttons is read without a null check, so it must be a list, even an empty
         // one.
         foreach (var chartButtonData in chartData.Buttons)
         {
            var result = new ChartButton(chart)
                         {
                            Id = chartButtonData.Id,
                            Name = chartButtonData.Title,
                            ButtonIcon = _iconParser.LoadIcon(chartButtonData.Icon, chartButtonData.IconFont),
                            Class = LoadButtonClass(chartButtonData)
                         };

            // The action is resolved in the context of the chart's cockpit, which the chart must
            // already reference.
            result.Action = _actionParser.LoadAction(chartButtonData.Action, chart.Cockpit);
            chart.Buttons.Add(result);

            // Custom properties are applied after the button has been added to the chart.
            _customPropertiesParser.LoadCustomProperties(result, chartButtonData);
         }
      }

      private ButtonClass LoadButtonClass(ChartButtonData buttonData)
      {
         // Null, unknown or wrongly cased text falls back to ButtonClass.None.
         if (Enum.TryParse(buttonData.Class, out ButtonClass buttonClass))
         {
            return buttonClass;
         }
         return ButtonClass.None;
      }

      /// <summary>
      /// Appends to chartData.Buttons, so the caller must supply data whose list exists, usually an
      /// empty one.
      /// </summary>
      internal void SaveButtons(Chart chart, ChartData chartData)
      {
         foreach (var chartButton in chart.Buttons)
         {
            var chartButtonData = new ChartButtonData
                                  {
                                     Id = chartButton.Id,
                                     Title = chartButton.Name,
                                     Icon = _iconParser.SaveIcon(chartButton.ButtonIcon),
                                     IconFont = _iconParser.SaveIconFont(chartButton.ButtonIcon),
                                     Class = chartButton.Class.ToString(),
                                     Action = _actionParser.SaveAction(chartButton.Action)
                                  };

            chartData.Buttons.Add(chartButtonData);
            _customPropertiesParser.SaveCustomProperties(chartButton, chartButtonData);
         }
      }
   }
