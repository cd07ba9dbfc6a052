// Stand-in for the MuxDebug namespace (debug helpers of the engine); the allocator control
// imports it but uses none of its types.
namespace MuxDebug
{
}
