/*
 * Models a named landing page that points at an HTML file asset. Clone makes a new page with the
 * same Name and the same HtmlFile value.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Web.Entities;

public class LandingPage : Entity, ICloneable
{
  private FileAsset _htmlFile;

  public FileAsset HtmlFile
  {
    get => _htmlFile;
    set => SetPersistentProperty(ref _htmlFile, value);
  }


  public override string Icon => "HtmlFileIcon";

  public object Clone() => new LandingPage { Name = Name, HtmlFile = HtmlFile };
}
