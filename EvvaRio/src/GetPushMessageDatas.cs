/*
 * Plain data classes: Messages wraps a list of Message records, each with six public fields.
 */
using System.Collections.Generic;

public class Messages
{
	public List<Message> messages;
}


public class Message
{
	public string message_id;
	public string title;
	public string url;
	public string extra;
	public long delivered_at;
	public int read;
}
