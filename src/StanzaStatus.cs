/// <summary> What's going on with a stanza. </summary>
public enum StanzaStatus { Undeveloped, Developed, Destroyed }
