using Microsoft.Win32;
using System;
using System.Globalization;

namespace Telerik.OpenAccess.AddinInstaller
{
  /// <summary>
  /// One wanted registry value: a full key path (the hive's name first, such as
  /// "HKEY_LOCAL_MACHINE\Software\..."), a value name ("" is the default value), its kind and its
  /// data as text (a DWord in decimal).
  /// </summary>
  internal class OpenAccessRegistryKey
  {
    private readonly string keyPath;
    private readonly string valueName;
    private readonly RegistryValueKind kind;
    private readonly string data;

    public OpenAccessRegistryKey(string keyPath, string valueName, RegistryValueKind kind, string data)
    {
      this.keyPath = keyPath;
      this.valueName = valueName;
      this.kind = kind;
      this.data = data;
    }

    /// <summary>
    /// Tells whether the value is there with the wanted data; with fix, a missing or different
    /// value is written.
    /// </summary>
    public bool CheckKey(bool fix)
    {
      object current;
      using (RegistryKey key = this.Root().OpenSubKey(this.SubKey()))
      {
        current = key == null ? null : key.GetValue(this.valueName);
      }
      if (current != null && Convert.ToString(current, CultureInfo.InvariantCulture) == this.data)
      {
        Logger.AddInfo(this, "Registry value found.");
        return true;
      }
      Logger.AddWarning(this, current == null ? "Registry value missing." : "Registry value is [" + current + "]");
      if (fix)
      {
        using (RegistryKey key = this.Root().CreateSubKey(this.SubKey()))
        {
          object value = this.kind == RegistryValueKind.DWord ? (object)int.Parse(this.data, CultureInfo.InvariantCulture) : this.data;
          key.SetValue(this.valueName, value, this.kind);
        }
        Logger.AddInfo(this, "Registry value written.");
      }
      return false;
    }

    /// <summary>
    /// Deletes the value.
    /// </summary>
    public void Remove(bool wholeKey)
    {
      using (RegistryKey key = this.Root().OpenSubKey(this.SubKey(), true))
      {
        if (key != null && key.GetValue(this.valueName) != null)
        {
          key.DeleteValue(this.valueName);
          Logger.AddInfo(this, "Registry value removed.");
        }
      }
    }

    public override string ToString()
    {
      return this.keyPath + "[" + this.valueName + "]";
    }

    private RegistryKey Root()
    {
      string hive = this.keyPath.Substring(0, this.keyPath.IndexOf('\\'));
      if (hive == Registry.ClassesRoot.Name)
        return Registry.ClassesRoot;
      return hive == Registry.CurrentUser.Name ? Registry.CurrentUser : Registry.LocalMachine;
    }

    private string SubKey()
    {
      return this.keyPath.Substring(this.keyPath.IndexOf('\\') + 1);
    }
  }
}
