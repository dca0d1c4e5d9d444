/*
 * A model that is initialized from a string id.
 */
namespace Rambo.Models {
    public interface IChildModel {
        void Initialize(string id);
    }
}
