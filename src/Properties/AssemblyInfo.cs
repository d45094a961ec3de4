using System.Reflection;

[assembly: AssemblyTitle("网络实时诊断")]
[assembly: AssemblyProduct("网络实时诊断")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
