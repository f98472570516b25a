// Namespaces that files of the game import but that hold nothing they use by name.
namespace msg { }
namespace Logic { }
namespace proto { }
namespace Proto { }
namespace ProtocolGame { }
namespace TheGate.LuaEngine { }
namespace TheGate.Animation { }
