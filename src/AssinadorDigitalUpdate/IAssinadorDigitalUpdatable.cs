using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace AssinadorDigitalUpdate
{
    /// <summary>
    /// What a program tells AssinadorDigitalUpdater about itself so that it can be updated.
    /// </summary>
    public interface IAssinadorDigitalUpdatable
    {
        string ApplicationName { get; }
        string ApplicationID { get; }
        Assembly ApplicationAssembly { get; }
        Icon ApplicationIcon { get; }
        Uri UpdateXmlLocation { get; }
        Form Context { get; }
    }
}
