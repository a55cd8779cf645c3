// Not a stand-in for outside code: the Stubs assembly's one InternalsVisibleTo, letting the test project (assembly
// "Tests") reach the stand-ins' internal test hooks (StandInStore.ApproveNextPurchase, what the local sign-in recorded,
// ...); nothing in the game or the start program can reach them.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
