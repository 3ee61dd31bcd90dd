// Stand-ins for the SWS, Behavior Designer and A* Pathfinding assets: src/ only names them in using lines.
namespace SWS { }
namespace BehaviorDesigner.Runtime { }
namespace Pathfinding { }
