using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Mapping
{
    /// <summary>
    /// Implementierung des könvertierungs diensts 
    /// </summary>
    public class ModeConverter : IModeConverter
    {
        /// <summary>
        /// Konvertiert den Aktions modus in einen string oder leeren string falls der modus nicht konvertiert werden kann
        /// </summary>
        public string ConvertActionMode(ActionMode actionMode)
        {
            // Each code must stay unique and match ConvertBackActionMode exactly. The empty text
            // returned for unlisted values is never a valid code, so converting it back yields
            // null. GetDataEntity deliberately emits "rollback_and_get_data_entity", not a name
            // derived from the enum.
            return actionMode switch
            {
                ActionMode.SaveEntity => "save_entity",
                ActionMode.Upload => "upload",
                ActionMode.GetDataEntity => "rollback_and_get_data_entity",
                ActionMode.AssignEntity => "assignEntity",
                ActionMode.CallFunction => "callfunction",
                ActionMode.CallFunctionWithHandler => "callfunctionwithhandler",
                ActionMode.ShowFile => "showFile",
                ActionMode.ExportEntityList => "exportEntityList",
                ActionMode.LogOut => "logout",
                ActionMode.Url => "url",
                ActionMode.CloseModalDialog => "close_modal_dialog",
                _ => string.Empty
            };
        }

        /// <summary>
        /// konvertiert einen string in einen Aktionsmodus oder null, falls die konvertierung nicht möglich ist
        /// </summary>
        public ActionMode? ConvertBackActionMode(string actionMode)
        {
            // Matching is exact and case-sensitive, so "assignEntity" maps back but "assignentity"
            // or " assignEntity" gives null. A null input also falls through to null rather than
            // throwing. Every text here must equal the text produced in ConvertActionMode, or a
            // round trip loses the mode.
            return actionMode switch
            {
                "save_entity" => ActionMode.SaveEntity,
                "upload" => ActionMode.Upload,
                "rollback_and_get_data_entity" => ActionMode.GetDataEntity,
                "assignEntity" => ActionMode.AssignEntity,
                "callfunction" => ActionMode.CallFunction,
                "callfunctionwithhandler" => ActionMode.CallFunctionWithHandler,
                "showFile" => ActionMode.ShowFile,
                "exportEntityList" => ActionMode.ExportEntityList,
                "logout" => ActionMode.LogOut,
                "url" => ActionMode.Url,
                "close_modal_dialog" => ActionMode.CloseModalDialog,
                _ => null
            };
        }

        /// <summary>
        /// Konvertiert den Routenmodus in einen string oder, falls das nicht möglich ist einn leeren string
        /// </summary>
        public string ConvertRouteMode(RouteMode routeMode)
        {
            // Unlisted route modes return an empty text, which ConvertBackRouteMode turns into
            // null, so a newly added enum value must be added to both switches.
            return routeMode switch
            {
                RouteMode.Route => "route",
                RouteMode.CreateEntity => "createentity",
                RouteMode.CreateEntityAndCommit => "createEntityAndCommit",
                RouteMode.CreateEntityAndNavigate => "createEntityAndNavigate",
                RouteMode.CreateEntityCommitAndNavigate => "createEntityCommitAndNavigate",
                RouteMode.CreateAndAssignEntity => "createandassignentity",
                RouteMode.RouteToUserEntity => "route_to_user_entity",
                RouteMode.RouteToHandle => "route_to_handle",
                _ => string.Empty
            };
        }

        /// <summary>
        /// konvertiert einen string in ein Routenmodus oder gibt null zurück, falls nicht konvertiert werden konnte.
        /// </summary>
        public RouteMode? ConvertBackRouteMode(string mode)
        {
            // Codes mix casing styles, for example "createentity" against "createEntityAndCommit",
            // so each entry must copy its counterpart in ConvertRouteMode character for character.
            // Any other text, including null or a different casing, yields null.
            return mode switch
            {
                "route" => RouteMode.Route,
                "createentity" => RouteMode.CreateEntity,
                "createEntityAndCommit" => RouteMode.CreateEntityAndCommit,
                "createEntityAndNavigate" => RouteMode.CreateEntityAndNavigate,
                "createEntityCommitAndNavigate" => RouteMode.CreateEntityCommitAndNavigate,
                "createandassignentity" => RouteMode.CreateAndAssignEntity,
                "route_to_user_entity" => RouteMode.RouteToUserEntity,
                "route_to_handle" => RouteMode.RouteToHandle,
                _ => null
            };
        }
    }
}
