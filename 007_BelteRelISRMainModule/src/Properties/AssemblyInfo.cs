using System.Runtime.CompilerServices;

// The tests drive the root's current DSNs and the save and merge controllers, which the host reaches through ISRMainControl.
[assembly: InternalsVisibleTo("BelteRel.Tests")]
