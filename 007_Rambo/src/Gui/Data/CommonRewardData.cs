/*
 * Pairs a reward id with a count; outside code can set them only through the constructor.
 */
namespace Rambo.Gui.Data
{
    public class CommonRewardData
    {
        public CommonRewardData(string id, int count)
        {
            this.Id = id;
            this.Count = count;
        
        }

        public string Id { get; private set; }
        public int Count { get; private set; }
    }
}
