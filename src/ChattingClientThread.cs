/// <summary>
/// Singleton access point over ChattingNetworkClient, adding no members.
/// </summary>
public class ChattingClientThread : Singleton<ChattingNetworkClient>
{ 
};
