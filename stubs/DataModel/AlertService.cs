// Stand-in for the maker's alert service (PELMEDEX.Statistics.UI.DataModel.AlertService): the user's alert permission.
namespace PELMEDEX.Statistics.UI.DataModel.AlertService
{
    public interface IAlertPermissions
    {
        bool AllowAlertProgramming { get; }
    }
}
