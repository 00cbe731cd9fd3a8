// Stand-in for OBDEDEX's licence server, which can't be had: it refuses every key.
namespace OBDEDEX
{
 public static class Licence
 {
  public static bool Register(string key) => false;
 }
}
