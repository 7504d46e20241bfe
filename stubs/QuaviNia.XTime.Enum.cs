// Stand-in for the product's sibling module QuaviNia.XTime.Enum, written from what this module
// names: the shared status enum.
namespace QuaviNia.XTime.Enum;

public enum Status
{
    None,
    Active,
    Hidden
}
