/*
 * Describes one installer parameter for a setup summary, with its display name and shown value
 * localized through TranslationSource. Each constructor reads the calling method from the stack to
 * set the namespace and group, and takes the property name from the caller member name. GroupName
 * and TranslatedName build resource keys from these parts. A looked-up string that still ends with
 * its key suffix is replaced by a fallback. PrintValue chooses the shown text from the install
 * flag, an override, boolean words, password masking or the raw value.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using WpfLocalization;

namespace Ralsaza.Common.Setup.Wix
{

  public class WixParameters
  {
 
    private string _groupName;
    private string _propertyName;
    private string _typeNameSpace;
    private readonly TranslationSource _translate = TranslationSource.Instance;

    public string SetPrintValue { private get; set; } = "";

    public WixParameters( [CallerMemberName]string callerMemberName = "" )
    {
      // Frame 1 is the method that called this constructor, and its reflected type gives the
      // group. The compiler fills callerMemberName, for example with "_wixPort".
      SetReflectedNames( new StackTrace().GetFrame( 1 ).GetMethod(), callerMemberName );
    }

    public WixParameters( string name, string value, bool isPassword = false, string packageName = "", [CallerMemberName]string callerMemberName = "" )
    {
      Name = name;
      Value = value;
      IsPassword = isPassword;
      PackageName = packageName;
      SetReflectedNames(new StackTrace().GetFrame(1).GetMethod(), callerMemberName);
    }

    public Boolean DoNotUse { get; set; }

    public String GroupName
    {
      get
      {
        string groupName = $"{_typeNameSpace}.Strings.{_groupName}.StepTitle";
        // The @packageName placeholder lets one title text serve several packages.
        string strGroupName = (TranslationSource.Instance[ groupName ]).Replace("@packageName", PackageName);

        if (strGroupName.EndsWith(".StepTitle"))
          return "GroupName";

        return strGroupName;
      }
    }

    public Boolean IsInstallParam { get; set; }

    public Boolean IsPassword { get; set; }

    public String Name { get; set; }

    public String PackageName { get; set; }

    public String PrintValue
    {
      get
      {
        // Only an exact lowercase "true" shows Install; any other value, null included, shows
        // Uninstall.
        if (IsInstallParam)
        {
          if (Value == "true")
            return _translate[ "Ralsaza.Common.Setup.Strings.Common.Install" ];

          return _translate[ "Ralsaza.Common.Setup.Strings.Common.Uninstall" ];
        }


        // A non-blank override wins over every other rule except the install flag.
        if (!string.IsNullOrWhiteSpace(SetPrintValue))
          return SetPrintValue;

        if (String.IsNullOrWhiteSpace(Value))
          return "";

        // This check ignores case and runs before password masking, so a password of "TRUE" shows
        // the translated True text.
        if (Value.ToLower() == "false")
          return _translate["Ralsaza.Common.Setup.Strings.Common.False"];

        if (Value.ToLower() == "true")
          return _translate["Ralsaza.Common.Setup.Strings.Common.True"];

        if( IsPassword )
          return "********";

        return Value;
      }
    }

    public String TranslatedName
    {
      get
      {
        string translatedName = $"{_typeNameSpace}.Strings.{_groupName}.{_propertyName}";
        string strTranslatedName = TranslationSource.Instance[ translatedName ];

        // For a property named "Port", a result ending in ".Port" falls back to "Port".
        if( strTranslatedName.EndsWith( "." + _propertyName ) )
          return _propertyName;

        return strTranslatedName;
      }
    }

    public String Value
    {
      get;
      set;
    }

    /// <summary>
    /// Example: "Ralsaza.Setup.ViewModels.DatabaseViewModel" with "_wixPort" gives namespace
    /// "Ralsaza.Setup", group "Database", property "Port".
    /// </summary>
    private void SetReflectedNames( MethodBase methodBase, string callerMemberName )
    {
      string strClassName = methodBase.ReflectedType.Name;
   
      _typeNameSpace = methodBase.ReflectedType.Namespace.Replace(".ViewModels", "");  //Remove last part of namespace  (To small extent static hardcoded)

      _groupName = strClassName.Replace( "ViewModel", "" );

      // Remove any wix part, wix for parameter names in installer
      _propertyName = Regex.Replace(callerMemberName, "[_]{0,1}wix", "", RegexOptions.IgnoreCase);

    }


  }

}
