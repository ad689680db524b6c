/*
 * A named recipe: only Description is writable, and GetRecipeMode gives its configuration.
 */
using Cognex.AlignmentSDK.Enumerations;

namespace Cognex.AlignmentSDK.Interfaces
{
    public interface IAlignRecipe
    {
        string Name { get; }
        string Description { get; set; }

        RecipeConfigurations GetRecipeMode();
    }
}
