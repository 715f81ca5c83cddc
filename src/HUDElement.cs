using UnityEngine;

/// <summary>
/// A heads-up display element.  This could be text or even a picture, once we add serialization support.
/// </summary>
public class HUDElement : MonoBehaviour
{
    //A caption (title) explaining this element to the user.
    public HUDElement title;
    //Draw a drop shadow behind the element for readability.
    public bool dropShadow;
    //A shadow element.
    private GUIText shadow;
    //What kind of integer or time value this contains.
    private enum HUDTypes { Blank, String, Integer, Fraction, IntegerString, Time, TimeDelta, }
    //The type of HUD element this is.
    private HUDTypes type;
    //The text GUI component.
    private GUIText text;
    //The current string tag, if type is String or IntegerString.
    private StringTags stringTag;
    //The current integer value, if type is Integer or IntegerString.
    private int intValue;
    //The integer value, if the type is Fraction.
    private int intValue2;
    //The current floating point value, if type is Time or TimeDelta.
    private float floatValue;
    //The delta value, if the type is TimeDelta.
    private float floatValue2;

    public void Awake()
    {
        text = GetComponent<GUIText>();
        // GetComponentsInChildren includes this element itself, so the first other HUDElement
        // found becomes the title and overrides the inspector value.
        HUDElement[] hud = GetComponentsInChildren<HUDElement>();
        foreach ( HUDElement elem in hud )
        {
            if ( elem != this )
            {
                title = elem;
                break;
            }
        }

        if ( dropShadow )
        {
            GameObject shadowgo = new GameObject( "Drop Shadow" );
            if ( shadowgo )
            {
                // The shadow offset is a sixteenth of the font size, kept between 1 and 4 pixels;
                // a 48-point font gets an offset of 3.
                int off = Mathf.Clamp( text.fontSize/16, 1, 4 );
                shadowgo.transform.parent = gameObject.transform;
                // The shadow is placed one z unit lower so it is drawn behind the text.
                shadowgo.transform.position = new Vector3( transform.position.x, transform.position.y, transform.position.z-1 );
                shadow = shadowgo.AddComponent<GUIText>();
                shadow.anchor = text.anchor;
                shadow.alignment = text.alignment;
                shadow.pixelOffset = text.pixelOffset + new Vector2(off,-off);
                shadow.font = text.font;
                shadow.fontSize = text.fontSize;
                shadow.fontStyle = text.fontStyle;
                shadow.color = Color.black;
                shadow.richText = text.richText;
            }
        }
    }

    /// <summary>
    /// Perform late scaling to drop shadow.
    /// </summary>
    public void PostScale()
    {
        if ( shadow )
        {
            int off = Mathf.Clamp( text.fontSize/16, 1, 4 );
            shadow.pixelOffset = text.pixelOffset + new Vector2(off,-off);
        }
    }

    public Color color
    {
        get { return text.color; }
        set { text.color = value; }
    }

    /// <summary>
    /// Set a localized string.
    /// </summary>
    public void Set( StringTags newTag )
    {
        // Check the previous type and string.
        if ( type != HUDTypes.String || stringTag != newTag )
        {
            // Store the new string and update the type.
            type = HUDTypes.String;
            // The Set methods only rebuild the text when the value or type changes, so calling
            // them every frame costs nothing when nothing has changed.
            stringTag = newTag;
            text.text = StringTable.Get( stringTag );
            if ( shadow ) shadow.text = text.text;
        }
    }

    /// <summary>
    /// Set an integer.
    /// </summary>
    public void Set( int newValue )
    {
        // Check the previous type and value.
        if ( type != HUDTypes.Integer || intValue != newValue )
        {
            // Store the new value and update the type.
            type = HUDTypes.Integer;
            intValue = newValue;
            text.text = intValue.ToString();
            if ( shadow ) shadow.text = text.text;
        }
    }

    /// <summary>
    /// Set a fraction.
    /// </summary>
    public void SetFraction( int num, int den )
    {
        // Check the previous type and value.
        if ( type != HUDTypes.Fraction || intValue != num || intValue2 != den )
        {
            // Store the new value and update the type.
            type = HUDTypes.Fraction;
            intValue = num;
            intValue2 = den;
            HUD.stringBuilder.Length = 0;
            HUD.stringBuilder.Append( num ).Append( " / " ).Append( den );
            text.text = HUD.stringBuilder.ToString();
            if ( shadow ) shadow.text = text.text;
        }
    }

    /// <summary>
    /// Set an integer followed by a localized string.
    /// </summary>
    public void Set( int newValue, StringTags newString )
    {
        // Check the previous type and value.
        if ( type != HUDTypes.IntegerString || intValue != newValue || stringTag != newString )
        {
            // Store the new value and update the type.
            type = HUDTypes.IntegerString;
            intValue = newValue;
            stringTag = newString;
            HUD.stringBuilder.Length = 0;
            HUD.stringBuilder.Append( intValue ).Append( " " ).Append( StringTable.Get( stringTag ) );
            text.text = HUD.stringBuilder.ToString();
            if ( shadow ) shadow.text = text.text;
        }
    }

    /// <summary>
    /// Set a timestamp (seconds).
    /// </summary>
    public void SetTime( float newTime )
    {
        // Set the new text if it will be displayed differently.
        bool should_set_text;
        // A change of 1 second or more always redraws. Below that, the text is only rebuilt when
        // the shown digit changes: whole seconds at an hour or more, tenths below an hour.
        if ( type != HUDTypes.Time || Mathf.Abs( floatValue - newTime ) >= 1.0f )
            should_set_text = true;
        else if ( newTime >= 3600f )
            should_set_text = Seconds( floatValue ) != Seconds( newTime );
        else
            should_set_text = Tenths( floatValue ) != Tenths( newTime );

        // Update the text if needed.
        if ( should_set_text )
        {
            type = HUDTypes.Time;
            floatValue = newTime;
            HUD.stringBuilder.Length = 0;
            if ( floatValue >= 3600 )
                HUD.stringBuilder.AppendFormat( "{0:D2}:{1:D2}:{2:D2}", Hours(floatValue), Minutes(floatValue), Seconds(floatValue) );
            else
                HUD.stringBuilder.AppendFormat( "{0:D2}:{1:D2}.{2:D1}", Minutes( floatValue ), Seconds( floatValue ), Tenths( floatValue ) );
            text.text = HUD.stringBuilder.ToString();
            if ( shadow ) shadow.text = text.text;
        }
    }

    /// <summary>
    /// Set two timestamps (seconds), displaying the longer one and its difference from the shorter.  The second argument
    /// should always be the lesser of the pair.
    /// </summary>
    public void SetTime( float newTime, float deltaTime )
    {
        // If the difference is more than a full hour, just show the time normally
        if (deltaTime >= 3600) {
            SetTime(newTime);
            return;
        }
        // Set the new text if it will be displayed differently.
        if ( type != HUDTypes.TimeDelta || floatValue != newTime || floatValue2 != deltaTime )
        {
            type = HUDTypes.TimeDelta;
            floatValue = newTime;
            floatValue2 = deltaTime;
            HUD.stringBuilder.Length = 0;
            if ( floatValue >= 3600 )
            {
                // A delta over a minute shows its minutes; otherwise 3.25 seconds shows as +03.2.
                if ( deltaTime > 60 )
                    HUD.stringBuilder.AppendFormat( "{0:D2}:{1:D2}:{2:D2} (+{3:D2}:{4:D2}.{5:D1})", Hours( floatValue ), Minutes( floatValue ), Seconds( floatValue ), Minutes( deltaTime ), Seconds( deltaTime ), Tenths( deltaTime ) );
                else
                    HUD.stringBuilder.AppendFormat( "{0:D2}:{1:D2}:{2:D2} (+{3:D2}.{4:D1})", Hours( floatValue ), Minutes( floatValue ), Seconds( floatValue ), Seconds( deltaTime ), Tenths( deltaTime ) );
            }
            else
            {
                if ( deltaTime > 60 )
                    HUD.stringBuilder.AppendFormat( "{0:D2}:{1:D2}.{2:D1} (+{3:D2}:{4:D2}.{5:D1})", Minutes( floatValue ), Seconds( floatValue ), Tenths( floatValue ), Minutes( deltaTime ), Seconds( deltaTime ), Tenths( deltaTime ) );
                else
                    HUD.stringBuilder.AppendFormat( "{0:D2}:{1:D2}.{2:D1} (+{3:D2}.{4:D1})", Minutes( floatValue ), Seconds( floatValue ), Tenths( floatValue ), Seconds( deltaTime ), Tenths( deltaTime ) );
            }
            text.text = HUD.stringBuilder.ToString();
            if ( shadow ) shadow.text = text.text;
        }
    }

    /// <summary>
    /// Enable/disable the element with its title and shadow.
    /// </summary>
    public void Enable( bool enable )
    {
        // Only a change of state passes through to the title and shadow, which avoids repeated
        // work every frame.
        if ( text.enabled != enable )
        {
            text.enabled = enable;
            if ( title ) title.Enable( enable );
            if ( shadow ) shadow.enabled = enable;
        }
    }

    /// <summary>
    /// Utility to return the hours component of a given floating point number of seconds.
    /// </summary>
    public static int Hours( float t )
    {
        // The casts truncate, so 3725.9 gives 1 hour. With Minutes and Seconds below that makes
        // 01:02:05.
        return (int)t / 3600;
    }

    /// <summary>
    /// Utility to return the minutes component of a given floating point number of seconds.
    /// </summary>
    public static int Minutes( float t )
    {
        return (int)t / 60 % 60;
    }

    /// <summary>
    /// Utility to return the integer seconds component of a given floating point number of seconds.
    /// </summary>
    public static int Seconds( float t )
    {
        return (int)t % 60;
    }

    /// <summary>
    /// Utility to return the tenths-of-seconds component of a given floating point number of seconds.
    /// </summary>
    public static int Tenths( float t )
    {
        // Negative times give negative digits here.
        return (int)(t*10) % 10;
    }
}
