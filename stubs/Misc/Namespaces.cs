// Stand-in for the OSA list asset and the Facebook SDK: namespaces the game imports but takes nothing from (declared, so they exist).
namespace Com.TheFallenGames.OSA.Core { }
namespace Com.TheFallenGames.OSA.CustomParams { }
namespace Com.TheFallenGames.OSA.DataHelpers { }
namespace Com.TheFallenGames.OSA.CustomAdapters.ImprovedList { }
namespace Facebook.Unity { }
