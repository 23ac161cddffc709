/*
 * A Freezable that holds one object in its Data dependency property; a Freezable declared in
 * resources can take part in bindings, so Data can carry a bound value to whatever references the
 * proxy.
 */
using System.Windows;
 
namespace solroFen.Studio.Core.Properties.CustomProperties
{
    public class BindingProxy : Freezable
    {
        /// <summary>
        /// Freezable requires this override to create new instances, for example when it is cloned.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }
         
         
        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }
         
         
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object),
            typeof(BindingProxy), new UIPropertyMetadata(null));
 
    }
}
