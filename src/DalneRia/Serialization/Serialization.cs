// The breakdowns import this namespace; none of its types is used in the game code here.
namespace DalneRia.Serialization {
}
