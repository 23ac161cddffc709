/*
 * Wraps a UserRole for the inspector, shown with the user icon and a localized type name. Its
 * property list is the base list plus the role's Name. BuildProperties is called in the
 * constructor, so the properties are ready as soon as the object exists.
 */
using System.Collections.Generic;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Properties;

namespace solroFen.Studio.Web.MenuEditor
{
    public class UserRoleViewModel : InspectableObject
    {
        public UserRole UserRole { get; }

        public override string TypeName => Resources.Translations.TypeNameUserRole;
        public override string Icon => "UserIcon";

        public override Entity Entity => UserRole;

        public UserRoleViewModel(UserRole userRole)
        : base(userRole)
        {
            UserRole = userRole;
            BuildProperties();
        }

        protected override List<PropertyDefinition> BuildPropertiesInternal()
        {
            var properties = base.BuildPropertiesInternal();

            // Targets UserRole.Name as its property name, so the inspector edits the role's name.
            properties.Add(new PropertyDefinition(nameof(UserRole.Name), Resources.Translations.Name, Resources.Translations.UserRoleNameDescription));

            return properties;
        }
    }
}
