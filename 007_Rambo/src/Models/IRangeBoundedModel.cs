/*
 * A model with integer minimum and maximum range.
 */
namespace Rambo.Models {
    public interface IRangeBoundedModel {
        int MinRange { get; }
        int MaxRange { get; }
    }
}
