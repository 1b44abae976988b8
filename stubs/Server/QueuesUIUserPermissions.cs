// Stand-in for the maker's queue user permissions (PELMEDEX.Queues.UI.QueueControl.UserPermissions): the access lists of the signed-in user.
namespace PELMEDEX.Queues.UI.QueueControl.UserPermissions
{
    public interface IUserAccessListPermissions
    {
        bool HasAccessList(string accessListName);
    }
}
