using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Tests.Mobile;

public class MobileEntitiesTests
{
    private static Workflow CreateWorkflow()
    {
        var solution = new Solution("/tmp/S/S.wfs", "S", new Workspace());
        var project = new MobileProject("P/P.pmproj", "P", solution);
        return new Workflow(new FileAsset("Main.mwf", "Main.mwf", project));
    }

    /// <summary>
    /// The ports of a field live on its form (the root); the field finds them through the parent
    /// chain that the child lists set, which the export of a field's outputs rests on.
    /// </summary>
    [Fact]
    public void FieldFindsItsPortsOnTheFormItBelongsTo()
    {
        var workflow = CreateWorkflow();
        var form = new Form(workflow);
        workflow.Items.Add(form);
        var section = new Section(form);
        form.Sections.Add(section);
        var field = new Field(section);
        section.Fields.Add(field);

        var output = new Output(field, "attribute", "", PortType.String);
        form.Outputs.Add(output);

        Assert.Same(form, field.MobileRoot);
        Assert.Equal([output], field.Outputs);
        Assert.Empty(section.Outputs);
    }

    /// <summary>
    /// A data edge keeps item and port in step: a new start item brings its first output, a port
    /// brings its owner, and clearing the item clears the port.
    /// </summary>
    [Fact]
    public void DataEdgeKeepsItemAndPortInStep()
    {
        var workflow = CreateWorkflow();
        var equals = new Equals(workflow);
        var negate = new Negate(workflow);
        var edge = new DataEdge(workflow);
        workflow.Items.Add(equals);
        workflow.Items.Add(negate);
        workflow.Items.Add(edge);

        edge.StartItem = equals;
        Assert.Same(equals.Outputs[0], edge.StartPort);

        edge.EndPort = negate.Inputs[0];
        Assert.Same(negate, edge.EndItem);
        Assert.Equal([edge], negate.Inputs[0].IncomingDataEdges);

        edge.StartItem = null!;
        Assert.Null(edge.StartPort);
    }
}
