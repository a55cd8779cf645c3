// Not a stand-in for outside code: the Stubs assembly's one InternalsVisibleTo, letting the test project (assembly
// "Tests") reach the stand-ins' internal test hook (StandInStore.ApproveNextPurchase); nothing in the game or the start
// program can reach it.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
