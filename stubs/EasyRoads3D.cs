// Plain stand-in: the road-building asset's namespace, which CheckPoint imports and uses nothing of.
namespace EasyRoads3D
{
}
