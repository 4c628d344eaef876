// Stand-in for plug-ins whose namespaces the scripts import but whose members no script calls:
// DOTween, Master Audio, Kakera, JsonFx, the ad plug-in's extras, Unity's event system and Play
// Games saved games. Each only has to exist.
namespace DG.Tweening { }
namespace DarkTonic.MasterAudio { }
namespace Kakera { }
namespace JsonFx.Json { }
namespace Ad { }
namespace UnityEngine.EventSystems { }
namespace GooglePlayGames.BasicApi.SavedGame { }
namespace GoogleMobileAds.Common { }
namespace GoogleMobileAds.Mediation.AppLovin { }
