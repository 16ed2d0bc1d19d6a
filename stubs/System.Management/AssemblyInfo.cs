// Stand-in for Windows WMI (System.Management), written for this project; it answers WMI
// queries from Linux machine data. This file only carries the assembly identity (unsigned).
using System.Reflection;

[assembly: AssemblyTitle("System.Management (Linux stand-in)")]
[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("4.0.0.0")]
