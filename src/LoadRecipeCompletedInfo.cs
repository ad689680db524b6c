/*
 * Carries the result of a recipe load, a success flag and the chosen recipe, which only the
 * constructors set.
 */
using Cognex.AlignmentSDK.Interfaces;

namespace Cognex.AlignmentSDK
{
    public class LoadRecipeCompletedInfo : ILoadRecipeCompletedInfo
    {
        public bool SuccessfullyLoaded { get; private set; }

        public IAlignRecipe SelectedRecipe { get; private set; }

        /// <summary>
        /// Leaves SuccessfullyLoaded false and SelectedRecipe null, their type defaults.
        /// </summary>
        public LoadRecipeCompletedInfo()
        {
        }

        public LoadRecipeCompletedInfo(bool successfullyLoaded, IAlignRecipe selectedRecipeName)
        {
            this.SuccessfullyLoaded = successfullyLoaded;
            this.SelectedRecipe = selectedRecipeName;
        }
    }
}
