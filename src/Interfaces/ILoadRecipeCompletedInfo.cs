/*
 * Outcome of LoadRecipeAsync: a success flag and a SelectedRecipe.
 */
namespace Cognex.AlignmentSDK.Interfaces
{
    public interface ILoadRecipeCompletedInfo
    {
        bool SuccessfullyLoaded { get; }
        IAlignRecipe SelectedRecipe { get; }
    }
}
