// Replaces the namespaces of plug-ins the scripts import but never use (fastJSON, HOTween, U3DXT,
// i5, I5Core, mainViewGuild). A namespace reaches another assembly only with a type in it, so each
// holds an internal empty placeholder.
namespace fastJSON { internal class Placeholder { } }
namespace Holoville.HOTween { internal class Placeholder { } }
namespace U3DXT.iOS.Native { internal class Placeholder { } }
namespace i5 { internal class Placeholder { } }
namespace I5Core { internal class Placeholder { } }
namespace mainViewGuild { internal class Placeholder { } }
