/*
 * Creates editor view models and helpers through the application kernel, passing each one the
 * context it needs, such as a solution, project or form. Strategies and title elements also
 * receive this factory, so they can create further view models through it. Title elements are
 * initialized before they are returned.
 */
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Controls.Routes;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.WorkflowEditor.Strategies;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Form;

namespace solroFen.Studio.Web.WorkflowEditor;

public class ViewModelFactory(IApplicationKernel kernel)
{
    public TranslatableTextViewModel CreateTranslatableText(WorkflowItem item)
    {
        // Resolves through the item's project's solution, then seeds the text with the item's
        // name.
        var model = CreateTranslatableText(item.Project.Solution);
        model.Text = item.Name;

        return model;
    }

    public TranslatableTextViewModel CreateTranslatableText(Solution solution)
    {
        // The solution is passed to the kernel as a constructor argument for the resolved view
        // model.
        return kernel.Resolve<TranslatableTextViewModel>(solution)!;
    }

    public Reference<Endpoint> CreateEndpointReference(Project project, Endpoint route)
    {
        var endpointSelector = kernel.Resolve<EndpointSelector>(project);
        // The reference uses the project's selector's SelectEndpoint as its selection callback and
        // starts out pointing at the given route.
        return new Reference<Endpoint>(endpointSelector.SelectEndpoint)
        {
            ReferencedItem = route
        };
    }

    public ComplexTitleStrategy CreateComplexTitleStrategy(FormViewModel form)
    {
        return kernel.Resolve<ComplexTitleStrategy>(form, this)!;
    }


    public TitleElementViewModel CreateTitleElement(TitleElement titleElement, FormViewModel form)
    {
        var titleElementViewModel = kernel.Resolve<TitleElementViewModel>(titleElement, form, this)!;
        // Callers get an already initialized element; the complex title strategy gets no such
        // call.
        titleElementViewModel.Initialize();

        return titleElementViewModel;
    }
}
