/*
 * Converts context menus and their buttons between entity and data form. Loading builds the menu
 * first, turns each ButtonData into a Button parented to that menu in file order, and then applies
 * custom properties. Saving walks MenuItems into a fresh button list in the same way. Icons pass
 * through IconParser as an icon and font pair, and the button class is stored as the enum's name
 * text.
 */
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.DataClasses;
using solroFen.Studio.Core.Entities;
using System;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing;

internal class BarParser
   {
	   private readonly CustomPropertiesParser _customPropertiesParser = new();
	   private readonly IconParser _iconParser = new();

      internal ContextMenu LoadContextMenu(ContextMenuData contextMenuData, Workflow workflow)
      {
         var result = new ContextMenu(workflow)
                      {
                         Id = contextMenuData.Id,
                         Name = contextMenuData.Name,
                         Position = contextMenuData.Position,
                         Size = contextMenuData.Size
                      };

         // A missing Buttons list is treated as empty, so a menu without buttons loads instead of
         // throwing.
         foreach (var buttonData in contextMenuData.Buttons ?? new List<ButtonData>())
         {
            var menuItem = LoadButton(buttonData, result);
            result.MenuItems.Add(menuItem);
         }

         _customPropertiesParser.LoadCustomProperties(result, contextMenuData);
         return result;
      }

      /// <summary>
      /// Takes any WebWorkflowItem as parent; LoadContextMenu passes the menu being built, so each
      /// button is tied to it before being added to MenuItems.
      /// </summary>
      internal Button LoadButton(ButtonData buttonData, WebWorkflowItem parent)
      {
         var result = new Button(parent)
                      {
                         Id = buttonData.Id,
                         Name = buttonData.Name,
                         ButtonIcon = _iconParser.LoadIcon(buttonData.Icon, buttonData.IconFont)
                      };
         // The class is set after the initializer, because a failed parse must leave the property
         // as Button's constructor set it.
         LoadButtonClass(buttonData, result);

         _customPropertiesParser.LoadCustomProperties(result, buttonData);

         return result;
      }
	   private void LoadButtonClass(ButtonData buttonData, Button button)
	   {
		   // Enum.TryParse is case-sensitive here and also accepts numeric text, so "3" parses
		   // even if no member has that value; null or unknown text leaves Class unchanged.
		   if (Enum.TryParse(buttonData.Class, out ButtonClass buttonClass))
		   {
			   button.Class = buttonClass;
		   }
	   }

	   internal ContextMenuData SaveContextMenu(ContextMenu contextMenu)
      {
	      var result = new ContextMenuData
	      {
		      Id = contextMenu.Id,
		      Name = contextMenu.Name,
		      Position = contextMenu.Position,
		      Size = contextMenu.Size
	      };

	      // A new list is always assigned, so a saved menu carries an empty Buttons list rather
	      // than none when it has no items.
	      result.Buttons = new List<ButtonData>();
	      foreach (var button in contextMenu.MenuItems)
	      {
		      var buttonData = SaveButton(button);
		      result.Buttons.Add(buttonData);
	      }
         
	      _customPropertiesParser.SaveCustomProperties(contextMenu, result);
	      return result;
      }

      internal ButtonData SaveButton(Button button)
      {
	      var result = new ButtonData
	      {
		      Id = button.Id,
		      Name = button.Name,
		      Icon = _iconParser.SaveIcon(button.ButtonIcon),
		      IconFont = _iconParser.SaveIconFont(button.ButtonIcon),
		      Class =  button.Class.ToString()
	      };

	      _customPropertiesParser.SaveCustomProperties(button, result);
	      return result;
      }
   }
