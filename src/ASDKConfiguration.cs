/*
 * Holds an empty internal static class, usable only inside this assembly.
 */
namespace Cognex.AlignmentSDK
{
  internal static class ASDKConfiguration
  {
  }
}
