// Stands in for the Mobage SDK and the Foundation library: the game only imports their namespaces.
namespace Mobage.Authentication { class _ { } }
namespace Foundation { class _ { } }
