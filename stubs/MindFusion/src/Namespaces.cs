// Stand-in for MindFusion Diagramming for WinForms: namespaces that the callers import but whose
// types they do not use. An internal placeholder keeps each namespace in existence.
namespace MindFusion.Common { internal static class NamespacePlaceholder { } }
namespace MindFusion.Diagramming.Layout { internal static class NamespacePlaceholder { } }
namespace MindFusion.Diagramming.Export { internal static class NamespacePlaceholder { } }
namespace MindFusion.Diagramming.Print { internal static class NamespacePlaceholder { } }
namespace MindFusion.Diagramming.Tools { internal static class NamespacePlaceholder { } }
namespace MindFusion.Diagramming.WinForms.Controls { internal static class NamespacePlaceholder { } }
