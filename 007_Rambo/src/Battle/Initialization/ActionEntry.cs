/*
 * Plain data record of a named action with a position, an argument and a time.
 */
namespace Rambo.Battle.Initialization
{
    public class ActionEntry
    {
        public string name = null!;
        public float posX;
        public float posY;
        public int arg;
        public int time;
    }
}
