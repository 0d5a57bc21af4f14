// Stand-in for the SimpleJSON package: HudScript imports its namespace and uses no type from it.
namespace SimpleJSON { class Unused { } }
