/*
 * Builds a camera display for a given align camera: a new AlignCameraDisplay is created, bound to
 * that camera through SetAlignCamera, and returned as its interface.
 */
using System.Runtime.CompilerServices;
using Cognex.AlignmentSDK.Interfaces;
using Cognex.AlignmentSDK.Controls;

namespace Cognex.AlignmentSDK
{
    public static class AlignCameraDisplayFactory
    {
          [MethodImpl(MethodImplOptions.NoInlining)]
        public static IAlignCameraDisplay Create(IAlignCamera alignCamera)
        {
            AlignCameraDisplay alignCameraDisplay = new AlignCameraDisplay();
            alignCameraDisplay.SetAlignCamera(alignCamera);
            return alignCameraDisplay;
        }
    }
}
