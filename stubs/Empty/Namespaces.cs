// Stand-in for Google.ProtocolBuffers and com.britenia: the scripts only name them in using lines.
namespace Google.ProtocolBuffers { }
namespace com.britenia { }
