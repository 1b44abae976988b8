// Stand-in for the maker's help topics (PELMEDEX.Documentation): a reference to one help topic by id.
namespace PELMEDEX.Documentation
{
    public interface IHelpTopicReference
    {
        string TopicId { get; }
    }

    public class HelpTopicReference : IHelpTopicReference
    {
        public HelpTopicReference(string topicId)
        {
            TopicId = topicId;
        }

        public string TopicId { get; private set; }

        public override string ToString()
        {
            return TopicId;
        }
    }
}
