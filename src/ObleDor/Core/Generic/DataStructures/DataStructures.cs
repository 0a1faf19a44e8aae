// ObjectiveManager imports this namespace; nothing in it is used.
namespace ObleDor.Core.Generic.DataStructures
{
}
