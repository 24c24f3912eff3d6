using System.Reflection;

// 005_iBOLTInvoker picks the IBComponentConfig and IBFlowContext constructor arguments by this version (2.5 SP1).
[assembly: AssemblyVersion("2.5.1.0")]
