/*
 * Wraps an internal ClassRecipe behind the public IAlignRecipe interface. Each member first checks
 * the wrapped recipe for null and throws NullReferenceException if it is missing; otherwise it
 * reads from or writes to that recipe.
 */
using Cognex.AlignmentSDK.Enumerations;
using Cognex.AlignmentSDK.Interfaces;
using Cognex.AlignSensorClasses;
using System;
using System.Runtime.CompilerServices;

namespace Cognex.AlignmentSDK
{
	public class AlignRecipe : IAlignRecipe
	{
		private ClassRecipe internalRecipe_;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal AlignRecipe(ClassRecipe internalRecipe)
		{
			// Stored as given: a null recipe is accepted here and only fails later, when a member
			// is used.
			internalRecipe_ = internalRecipe;
		}

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (internalRecipe_ == null)
				{
					throw new NullReferenceException("The recipe object is null");
				}
				return internalRecipe_.Name;
			}
		}

		public string Description
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (internalRecipe_ == null)
				{
					throw new NullReferenceException("The recipe object is null");
				}
				return internalRecipe_.Description;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (internalRecipe_ == null)
				{
					throw new NullReferenceException("The recipe object is null");
				}
				internalRecipe_.Description = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RecipeConfigurations GetRecipeMode()
		{
			if (internalRecipe_ == null)
			{
				throw new NullReferenceException("The internal recipe object is null");
			}
			// The mode comes from the whole recipe object, which is passed to the shared
			// converter, not from a single field.
			return EnumerationConverters.RecipeConfigurationsConverter(internalRecipe_);
		}
	}

}
