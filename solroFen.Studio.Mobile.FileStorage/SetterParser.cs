/*
 * Maps a Setter, one attribute assignment of an AttributeValueAction, to and from SetterData.
 * Loading resolves the stored attribute within the action's class and, when that succeeds, also
 * registers an Input on the action. Saving writes the attribute back in its simple form. Adding
 * the setter to the action's Setters list is left to the caller.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Entities.Properties;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    public class SetterParser
    {
        private readonly AttributeParser _attributeParser = new AttributeParser();
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        internal Setter LoadSetter(SetterData setterData, AttributeValueAction action)
        {
            var setter = new Setter(action)
            {
                Id = setterData.Id,
                Attribute = _attributeParser.LoadDomainAttribute(action.Solution, setterData.Attribute, action.Class),
                InlineValue = setterData.InlineValue
            };
            
            // An Input named after the attribute is added only when the attribute resolved. A
            // setter whose attribute lookup returns null still loads, with a null Attribute and no
            // Input on the action.
            if(setter.Attribute != null)
            {
                var input = new Input(setter, setter.Attribute.Name, 
                                                Translations.SetterInputDescription);
                action.Inputs.Add(input);
            }

            _customPropertiesParser.LoadCustomProperties(setter, setterData);

            return setter;
        }

        internal SetterData SaveSetter(Setter setter)
        {
            var setterData = new SetterData()
                                 {
                                     Id = setter.Id,
                                     Attribute = _attributeParser.SaveSimpleAttribute(setter.Attribute),
                                     InlineValue = setter.InlineValue
                                 };

            _customPropertiesParser.SaveCustomProperties(setter, setterData);

            return setterData;
        }
    }
}
