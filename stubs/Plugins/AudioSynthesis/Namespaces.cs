// Stand-in for AudioSynthesis: namespaces RallaNixMapper names in its using directives but takes nothing from.
namespace AudioSynthesis.Sequencer { internal static class NamespaceMarker { } }
namespace AudioSynthesis.Bank.Patches { internal static class NamespaceMarker { } }
namespace AudioSynthesis.Midi { internal static class NamespaceMarker { } }
namespace AudioSynthesis.Util { internal static class NamespaceMarker { } }
