// Stand-in for the HOTween plug-in: SoundButtonScript only names its namespace in a using.
namespace Holoville.HOTween { }
