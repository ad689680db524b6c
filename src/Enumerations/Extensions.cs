/*
 * Provides a Description attribute for enumeration members, plus extension methods that convert
 * between enumerations by member name and between enumeration members and their description text.
 * The As overloads rely on the source and target enumerations having identical member names. The
 * description helpers read the attribute through reflection.
 */
using System;
using System.Reflection;
using Cognex.AlignSensorClasses;
using Cognex.AlignSensorClasses.Enums;

namespace Cognex.AlignmentSDK.Enumerations
{
  public class Description : Attribute
  {
    public string Text;

    public Description(string text)
    {
      Text = text;
    }
  }

  public static class Extensions
  {
    /// <summary>
    /// Converts by name, not by numeric value, and matching is case-sensitive. If T lacks the
    /// source member's name, Enum.Parse throws ArgumentException.
    /// </summary>
    internal static T As<T>(this PLCProtocol protocol) where T : struct
    {
      return (T)Enum.Parse(typeof(T), protocol.ToString(), false);
    }

    internal static T As<T>(this SlmpRegister register) where T : struct
    {
      return (T)Enum.Parse(typeof(T), register.ToString(), false);
    }
    
    internal static T As<T>(this Cognex.AlignSensorClasses.Enums.SlmpRegister register) where T : struct
    {
      return (T)Enum.Parse(typeof(T), register.ToString(), false);
    }

    internal static T As<T>(this StrobeEdgeMode edgeMode) where T : struct
    {
      return (T)Enum.Parse(typeof(T), edgeMode.ToString(), false);
    }

    internal static T As<T>(this StrobeSettings.StrobeEdgeMode edgeMode) where T : struct
    {
      return (T)Enum.Parse(typeof(T), edgeMode.ToString(), false);
    }

    /// <summary>
    /// Scans all public members of T and returns the first one whose first Description attribute
    /// text equals the input exactly, letter case included. If no member matches, it throws a plain
    /// Exception.
    /// </summary>
    public static T EnumFromDescription<T>(this String description)
    {
      Type enumType = typeof(T);

      MemberInfo[] membersInfo = enumType.GetMembers();
      foreach(var member in membersInfo)
      {
        if(member != null)
        {
          object[] attributes = member.GetCustomAttributes(typeof(Description), false);
          if((attributes != null) && (attributes.Length != 0))
          {
            if (((Description)attributes[0]).Text == description)
            {
              return (T)Enum.Parse(typeof(T), member.Name);
            }
          }
        }
      }
      throw new Exception(description + " was not found in the enumeration type");
    }

    /// <summary>
    /// Returns the value's ToString name when the member has no Description attribute, or when the
    /// value matches no single named member and so no member is found.
    /// </summary>
    public static string GetDescription(this Enum en)
    {     
      Type enumType = en.GetType();

      MemberInfo[] membersInfo = enumType.GetMember(en.ToString());
      if(membersInfo != null && membersInfo.Length > 0)
      {
        object[] attributes = membersInfo[0].GetCustomAttributes(typeof(Description), false);
        if (attributes != null && attributes.Length > 0)
        {
          return ((Description)attributes[0]).Text;
        }
      }
      return en.ToString();
    }
  }
}
