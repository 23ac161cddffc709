/*
 * Gives the wizard's databound workflow control a string TitlePreview dependency property that
 * defaults to an empty string.
 */
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Base;
using System.Windows;


namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Wizard
{
   public class WizardControl : DataboundWorkflowControl
   {
      public static readonly DependencyProperty TitlePreviewProperty = DependencyProperty.Register( 
         nameof(TitlePreview ),
         typeof( string ),
         typeof( WizardControl ),
         new UIPropertyMetadata( string.Empty ) );

      public string TitlePreview
      {
         get
         {
            return (string)GetValue( TitlePreviewProperty );
         }
         set
         {
            // SetCurrentValue updates the value without replacing a binding that XAML may have set
            // on it.
            SetCurrentValue( TitlePreviewProperty, value );
         }
      }
   }
}
