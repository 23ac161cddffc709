/*
 * What a DefaultValueViewModel needs from its owner: Endpoint and RouteOwner decide where
 * candidate attributes come from, and DefaultValues holds the presented view models.
 */
using System.Collections.ObjectModel;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;

namespace solroFen.Studio.Web.Controls.Routes
{
    public interface IDefaultValuePropertyPresenter
    {
        IRouteOwner RouteOwner { get; }
        Reference<Studio.Web.Entities.Endpoint> Endpoint { get; }
        ObservableCollection<DefaultValueViewModel> DefaultValues { get; }
    }
}
