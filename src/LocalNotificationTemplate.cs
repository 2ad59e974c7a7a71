/*
 * Holds one local notification's id, title, message and fire time, and turns it to and from a text
 * form. The fields are joined with a three-character splitter in the order id, title, message,
 * ticks.
 */
using UnityEngine;
using System;

public class LocalNotificationTemplate {
    const string DATA_SPLITTER = "|||";

    
    int _id;
    string _title;
    string _message;

    DateTime _fireDate;

    public LocalNotificationTemplate (string data) {
        string[] separators = { DATA_SPLITTER };
        // Takes the plain joined text, not the Base64 form that SerializedString returns, so that
        // value has to be decoded first.
        string[] components = data.Split(separators, System.StringSplitOptions.None);

        // The fields are read by position, so a title or message that contains the splitter would
        // shift every later field.
        _id         = Convert.ToInt32( components[0] );
        _title      = components[1];
        _message    = components[2];
        // The fourth field is a tick count, the value SerializedString writes from fireDate.Ticks.
        _fireDate   = new DateTime( Convert.ToInt64( components[3] ));
    }

    public LocalNotificationTemplate( int nId, string ttl, string msg, DateTime date) {
        _id         =  nId;
        _title      = ttl;
        _message    = msg;
        _fireDate = date;
    }


    public int id {
        get { return _id; }
    }

    public string title {
        get { return _title; }
    }

    public string message {
        get { return _message; }
    }

    public System.DateTime fireDate {
        get { return _fireDate;}
    }

    public string SerializedString {
        get {
            // Joins the fields with the splitter, UTF-8 encodes the result and returns it as
            // Base64.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(this.id.ToString() + DATA_SPLITTER + this.title + DATA_SPLITTER + this.message + DATA_SPLITTER + this.fireDate.Ticks.ToString());
            return System.Convert.ToBase64String(bytes);
            
        }
    }

    public bool IsFired {
        get {
            // True only once the current time is strictly past the fire time.
            if(System.DateTime.Now.Ticks > this.fireDate.Ticks) {
                return true;
            } else {
                return false;
            }
        }
    }
}
