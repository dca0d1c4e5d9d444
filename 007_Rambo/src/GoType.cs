/*
 * Categories of game objects, such as battle, location, obstacles and scene.
 */
namespace Rambo
{
    public enum GoType
    {
        Battle, Common, Location, Obstacles, GlobalMap, Scene, Foreground
    }
}
