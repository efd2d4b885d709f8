/*
 * Reads a line-based text asset that describes a GUI preset, and fills the given GUIPreset with
 * fonts, a render queue, sprites, items and button behaviour. Load splits the text into lines and
 * passes each block to a parse method chosen by the block's leading tag word. That method reads
 * "name: value" lines up to a line holding a closing brace, and moves the shared line index
 * forward as it goes. Element blocks look up their geometry and texture coordinates by id in the
 * config files listed in a Configs block, so Configs must come before the blocks that use them,
 * and Fonts must come before any text field that relies on the default font. Listed presets are
 * loaded by separate loaders that add to the same GUIPreset. The factory methods pick UGUI or
 * SpriteManager classes from the preset's draw mode.
 */
using System;
using System.Collections.Generic;


public class GUIPresetLoader
{
	/// <summary>
	/// Tag words are compared exactly and case-sensitively with the text before the first space of
	/// a line, so a tag must start at the line's first character.
	/// </summary>
	const string PRESETS_TAG 			= "Presets";
	const string CONFIGS_TAG 			= "Configs";
	const string FONTS_TAG 				= "Fonts";
	const string RENDER_QUEUE_TAG		= "RenderQueue";
	const string SPRITE_TAG				= "Sprite";
	const string RECT_TAG				= "Rect";
	const string IMAGE_TAG				= "Image";
	const string TEXT_FIELD_TAG			= "TextField";
	const string PROGRESS_BAR_TAG		= "ProgressBar";
	const string SLIDER_TAG				= "Slider";
	const string GROUP_TAG				= "Group";
	const string SCROLL_BOX_TAG			= "ScrollBox";
	const string BUTTON_TAG				= "Button";
	/// <summary>
	/// Any line that contains this character anywhere ends the current block, not only a line that
	/// holds nothing but a brace.
	/// </summary>
	const string END_TAG				= "}";
	
	/// <summary>
	/// Receives everything this loader parses; the nested loaders created for listed presets get
	/// this same instance.
	/// </summary>
	GUIPreset preset;
	/// <summary>
	/// Name of the data asset being loaded; ParsePresets skips a listed preset with this name, so a
	/// file does not load itself.
	/// </summary>
	string id;
	
	/// <summary>
	/// Searched in the order the configs were listed, so when two configs share an id, the earlier
	/// config wins.
	/// </summary>
	List<GUIConfigLoader> configs = new List<GUIConfigLoader>();
	/// <summary>
	/// Set from the first font that loads, and read only by text fields parsed after that point.
	/// </summary>
	string defaultFontID = string.Empty;
	
	Dictionary<string, ParseFunction> parseFunctions = new Dictionary<string, ParseFunction>();
	
	/// <summary>
	/// A parser receives the whole line array and the index of its tag line, and must move the
	/// index forward. It stops with the index on the line that holds the closing brace, or at the
	/// end of the array, and leaves Load's loop to step over that line.
	/// </summary>
	delegate void ParseFunction( string[] lines, ref int index );
	
	public GUIPresetLoader( GUIPreset preset )
	{
		this.preset = preset;
	}
	
	public void Load( UnityEngine.TextAsset dataFile )
	{
		id = dataFile.name;
		
		// Registered on each Load; assigning by key overwrites, so repeated loads keep one entry
		// per tag.
		parseFunctions[ PRESETS_TAG ] = new ParseFunction( ParsePresets );
		parseFunctions[ CONFIGS_TAG ] = new ParseFunction( ParseConfigs );
		parseFunctions[ FONTS_TAG ] = new ParseFunction( ParseFonts );
		parseFunctions[ RENDER_QUEUE_TAG ] = new ParseFunction( ParseRenderQueue );
		parseFunctions[ SPRITE_TAG ] = new ParseFunction( ParseSprite );
		parseFunctions[ RECT_TAG ] = new ParseFunction( ParseRect );
		parseFunctions[ IMAGE_TAG ] = new ParseFunction( ParseImage );
		parseFunctions[ TEXT_FIELD_TAG ] = new ParseFunction( ParseTextField );
		parseFunctions[ PROGRESS_BAR_TAG ] = new ParseFunction( ParseProgressBar );
		parseFunctions[ SLIDER_TAG ] = new ParseFunction( ParseSlider );
		parseFunctions[ GROUP_TAG ] = new ParseFunction( ParseGroup );
		parseFunctions[ SCROLL_BOX_TAG ] = new ParseFunction( ParseScrollBox );
		parseFunctions[ BUTTON_TAG ] = new ParseFunction( ParseButton );
		
		// Lines end with a line feed or a carriage return and line feed, whatever the platform's
		// newline. Blank lines are dropped, so blocks may be separated freely.
		string[] lines = dataFile.text.Split( new string[]{ "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries );

		
		// For recognised blocks the parsers advance the index; for any other line the loop
		// advances it by one. That is how closing brace lines and stray lines are passed over.
		for( int i = 0; i < lines.Length; )
		{
			// The key is the text before the first space. A line that starts with a space gives an
			// empty key and is skipped. A tag followed by a tab instead of a space becomes part of
			// a longer key and is skipped as well.
			int index = lines[ i ].IndexOf( " " );
			string key = index == -1 ? lines[ i ] : lines[ i ].Substring( 0, index );
			if( parseFunctions.ContainsKey( key ) )
			{
				parseFunctions[ key ]( lines, ref i );
			}
			else
			{
				++i;
			}
			
		}
		
	}
	
	/// <summary>
	/// Looks up an id as a rect in every config first, then as an image, then as a text field, so a
	/// rect id hides an image or text field with the same id. Image and text field configs are
	/// returned as GUIConfigRect, so any of them can supply an item's bounds.
	/// </summary>
	GUIConfigRect FindConfigRect( string id )
	{
		foreach( GUIConfigLoader config in configs )
		{
			GUIConfigRect rect = config.GetRect( id );
			if( rect != null )
				return rect;
		}
		
		GUIConfigImage image = FindConfigImage( id );
		if( image != null )
			return image;
		
		return FindConfigTextField( id );
	}
	
	/// <summary>
	/// Returns the first image with this id in config order. Returns null when no config has it,
	/// which includes the case where no Configs block has been read yet.
	/// </summary>
	GUIConfigImage FindConfigImage( string id )
	{
		foreach( GUIConfigLoader config in configs )
		{
			GUIConfigImage image = config.GetImage( id );
			if( image != null )
				return image;
		}
		
		return null;
	}
	
	/// <summary>
	/// Same first-match search as FindConfigImage, run over text field entries.
	/// </summary>
	GUIConfigTextField FindConfigTextField( string id )
	{
		foreach( GUIConfigLoader config in configs )
		{
			GUIConfigTextField textField = config.GetTextField( id );
			if( textField != null )
				return textField;
		}
		
		return null;
	}
	
	void ParsePresets( string[] lines, ref int index )
	{
        // Skips the tag line and the line after it, which is taken to hold the opening brace; each
        // later line up to the closing one is a preset name.
        ++index;
        ++index;
               
        while( index < lines.Length )
        {
            if( lines[ index ].Contains( END_TAG ) )
                break;
			
			// Only this file's own name is skipped; any other name is loaded each time it is
			// listed.
			if( lines[ index ].Trim() == id )
			{
				++index;
				continue;
			} 
            
            string presetName = ( lines[ index++ ] ).Trim();
            
            // GUIManager turns the name into a text asset; a null result is logged and that entry
            // is skipped.
            UnityEngine.TextAsset dataFile = GUIManager.LoadPresetData( presetName );
            
            if( dataFile != null )
            {
                // The new loader shares the preset but not this loader's configs or default font,
                // so the listed file needs its own Configs and Fonts blocks for its elements.
                GUIPresetLoader loader = new GUIPresetLoader( preset );
                loader.Load( dataFile );
				
            }
            else
			{
                UnityEngine.Debug.Log( "GUIPresetLoader.ParsePresets: can't open preset : " + lines[ index - 1 ] );
			}
				
        }
	}
	
	void ParseFonts( string[] lines, ref int index )
	{
        // Same two-line skip as ParsePresets; each following line names one font.
        ++index;
        ++index;
               
        while( index < lines.Length )
        {
            if( lines[ index ].Contains( END_TAG ) )
                break;
                        
            string fontName = ( lines[ index++ ] ).Trim();
            
            UnityEngine.TextAsset dataFile = GUIManager.LoadFontData( fontName );
            
            if( dataFile != null )
            {
				// The default becomes the loaded asset's name rather than the listed text, and
				// later fonts do not replace it.
				if( defaultFontID == string.Empty )
					defaultFontID = dataFile.name;
				
                IGUIFont font = CreateFont( dataFile );
				preset.Add( font );
            }
            else
			{
                UnityEngine.Debug.Log( "GUIPresetLoader.ParseFonts: can't open font : " + lines[ index - 1 ].Trim() );
			}
				
        }
	}
	
	void ParseConfigs( string[] lines, ref int index )
	{
        ++index;
        ++index;
               
        while( index < lines.Length )
        {
            if( lines[ index ].Contains( END_TAG ) )
                break;
                        
            // Each config that loads is appended, which extends the search order used by the
            // FindConfig methods.
            string configName = ( lines[ index++ ] ).Trim();
            
            UnityEngine.TextAsset dataFile = GUIManager.LoadConfigData( configName );
            
            if( dataFile != null )
            {
				configs.Add( new GUIConfigLoader( dataFile ) );
            }
            else
			{
                UnityEngine.Debug.Log( "GUIPresetLoader.ParseConfigs: can't open config : " + lines[ index - 1 ] );
			}
				
        }
	}
	
	void ParseRenderQueue( string[] lines, ref int index )
	{
        ++index;
        ++index;
               
        while( index < lines.Length )
        {
            if( lines[ index ].Contains( END_TAG ) )
                break;
            
			int renderQueue = 0;
			
			if( Int32.TryParse( ( lines[ index++ ] ).Trim(), out renderQueue ) )
			{
                preset.RenderQueue = renderQueue;
			}
            else
			{
                UnityEngine.Debug.Log( "GUIPresetLoader.ParseRenderQueue: can't parse value : " + lines[ index - 1 ] );
			}
				
        }
	}
	
	
	
	/// <summary>
	/// Splits at the first colon into a key and a value, both left untrimmed, and callers trim
	/// them. "source: bg" gives "source" and " bg"; "a:b:c" gives "a" and "b:c"; "key:" gives an
	/// empty value. A line without a colon, such as an opening brace, gives an empty array, which
	/// callers ignore.
	/// </summary>
	string[] ParseParams( string line )
	{
		int index = line.IndexOf( ':' );
		
		if( index == -1 )
			return new string[]{};
		
		string[] result = new string[ 2 ];
		
		result[ 0 ] = line.Substring( 0, index );
		if( index + 1 < line.Length )
        	result[ 1 ] = line.Substring( index + 1, line.Length - index - 1 );
        else
			result[ 1 ] = string.Empty;
		
		return result;
	}
	
	/// <summary>
	/// Reads a decimal integer holding 0xRRGGBB in its low 24 bits and scales each byte to the
	/// range 0..1. Alpha comes from the three-argument Color constructor. For 65408 (0x00FF80),
	/// blue is 128/255 ≈ 0.502, green is 1 and red is 0. Int32.Parse throws on text that is not a
	/// whole number.
	/// </summary>
	UnityEngine.Color ParseColor( string line )
	{
		int color = Int32.Parse( line );
		
		float blue = ( color & 0xff ) * ( 1f / 255f );
		float green = ( ( color >> 8 ) & 0xff ) * ( 1f / 255f );
		float red = ( ( color >> 16 ) & 0xff ) * ( 1f / 255f );


		return new UnityEngine.Color( red, green, blue );
	}
		   
	void ParseSprite( string[] lines, ref int index )
	{
		// This local id hides the field that holds the file name.
		string id = string.Empty;
		string sourceID = string.Empty;
		
		// The header must be exactly the tag and an id. An opening brace on the same line makes
		// three tokens and leaves id empty.
		string[] parameter = lines[ index++ ].Split( new string[]{ " " }, StringSplitOptions.RemoveEmptyEntries );
		if( parameter.Length != 2 )
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseSprite: no id specified" );
		else
			sourceID = id = parameter[ 1 ].Trim();
		
        while( index < lines.Length )
        {
            if( lines[ index ].Contains( END_TAG ) )
                break;
                        
            parameter = ParseParams( lines[ index++ ] );
			if( parameter.Length == 2 )
			{
				string param = parameter[ 0 ].Trim();
				// Only source is accepted here; lines without a colon are ignored without a log
				// entry.
				if( param == "source" )
				{
					sourceID = parameter[ 1 ].Trim();
				}
				else
				{
               		UnityEngine.Debug.Log( "GUIPresetLoader.ParseSprite: unknown param: " + param );
				}
			}
        }
		
		// Reached only when the header gave no id and no source was set, since sourceID starts out
		// equal to the id.
		if( sourceID == string.Empty )
			return;
		
		GUIConfigImage image = FindConfigImage( sourceID );
		
		if( image == null )
		{
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseSprite: can't find in configs image with id: " + sourceID );
			return;
		}
       
		// When the header has no id but a source is given, the sprite is created with an empty id.
		preset.Add( CreateSprite( id, image ) );
	}
	
	/// <summary>
	/// Prefers a sprite that is already in the preset. Otherwise it builds one from the config
	/// image with the same id and returns it; this method itself does not add that sprite to the
	/// preset.
	/// </summary>
	IGUISprite FindOrCreateSprite( string id )
	{
		IGUISprite sprite = preset.GetSprite( id );
		
		if( sprite != null )
			return sprite;
			
		GUIConfigImage image = FindConfigImage( id );
		
		if( image == null )
		{
			UnityEngine.Debug.Log( "GUIPresetLoaderFindOrCreateSpritte: can't find in configs image with id: " + id );
			return null;
		}
       
		sprite = CreateSprite( id, image );
		
		return sprite;
	}
	
	void ParseRect( string[] lines, ref int index )
	{
		string id = string.Empty;

		string[] parameter = lines[ index++ ].Split( new string[]{ " " }, StringSplitOptions.RemoveEmptyEntries );
		if( parameter.Length != 2 )
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseRect: no id specified" );
		else
			id = parameter[ 1 ].Trim();
		
		// GUIItemSetup takes the parameters shared by all element blocks, including source and
		// position type; ParseRect accepts no others.
		GUIItemSetup itemSetup = new GUIItemSetup( id );
		
        while( index < lines.Length )
        {
            if( lines[ index ].Contains( END_TAG ) )
                break;
                        
            parameter = ParseParams( lines[ index++ ] );
			if(  parameter.Length == 2 )
			{
				if( itemSetup.Parse( parameter ) )
					continue;
           		UnityEngine.Debug.Log( "GUIPresetLoader.ParseRect: unknown param: " + parameter[ 0 ] );
			}
        }
		
		// A block without a source is dropped silently, after its lines have already been
		// consumed.
		if( itemSetup.source == string.Empty )
			return;
		
		// FindConfigRect also accepts image and text field ids, so a rect can take its bounds from
		// any kind of config entry.
		GUIConfigRect rect = FindConfigRect( itemSetup.source );
		
		if( rect == null )
		{
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseRect: can't find in configs rect with id: " + itemSetup.source );
			return;
		}
		
		GUIRect item = new GUIRect( preset, id, itemSetup.positionType, rect.Rect );
        
        // Added before InitItem runs, so InitItem receives an item that is already in the preset.
        preset.Add( item );
		itemSetup.InitItem( preset, item );
	}
	
	void ParseImage( string[] lines, ref int index )
	{
		string id = string.Empty;
		
		string[] parameter = lines[ index++ ].Split( new string[]{ " " }, StringSplitOptions.RemoveEmptyEntries );
		if( parameter.Length != 2 )
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseImage: no id specified" );
		else
			id = parameter[ 1 ].Trim();
		
		GUIItemSetup itemSetup = new GUIItemSetup( id );
		
        while( index < lines.Length )
        {
            if( lines[ index ].Contains( END_TAG ) )
                break;
                        
            parameter = ParseParams( lines[ index++ ] );
			if(  parameter.Length == 2 )
			{
				if( itemSetup.Parse( parameter ) )
					continue;
           		UnityEngine.Debug.Log( "GUIPresetLoader.ParseImage: unknown param: " + parameter[ 0 ] );
			}
        }
		
		if( itemSetup.source == string.Empty )
			return;
		
		// An image needs an image config; a rect or text field entry with this id is not accepted
		// here.
		GUIConfigImage image = FindConfigImage( itemSetup.source );
	
		if( image == null )
		{
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseImage: can't find in configs image with id: " + itemSetup.source );
			return;
		}
	
		IGUIImage item = CreateImage( id, itemSetup.positionType, image );
        
        preset.Add( item );
		itemSetup.InitItem( preset, item );
	}
	

	void ParseTextField( string[] lines, ref int index )
	{
		string id = string.Empty;
		// Read when the block starts, so if no font has loaded yet, fontID stays empty unless the
		// block gives a font parameter.
		string fontID = defaultFontID;
		
		GUITextAlignment alignment = GUITextAlignment.Unknown;
		
		bool wrapText = false;
		
		string translateID = string.Empty;
		
		string[] parameter = lines[ index++ ].Split( new string[]{ " " }, StringSplitOptions.RemoveEmptyEntries );
		
		if( parameter.Length != 2 )
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseTextField: no id specified" );
		else
			id = parameter[ 1 ].Trim();
		
		GUIItemSetup itemSetup = new GUIItemSetup( id );
		
        while( index < lines.Length )
        {
            if( lines[ index ].Contains( END_TAG ) )
                break;
                        
            parameter = ParseParams( lines[ index++ ] );
			if(  parameter.Length == 2 )
			{
				string param = parameter[ 0 ].Trim();
				// Shared parameters are tried first, so a name that GUIItemSetup accepts never
				// reaches the checks below.
				if( itemSetup.Parse( parameter ) )
					continue;
				else if( param == "font" )
				{
					fontID = parameter[ 1 ].Trim();
				}
				else if( param == "align" )
				{
					// Enum.Parse is case-sensitive here and throws on a name that is not a
					// GUITextAlignment member. The exception propagates out of Load.
					alignment = (GUITextAlignment)Enum.Parse( typeof( GUITextAlignment ), parameter[ 1 ].Trim() );
				}
				else if( param == "wrap" )
				{
					// Boolean.Parse accepts true or false in any letter case and throws on
					// anything else. Only a true value has an effect, because the item's flag is
					// set only when wrapText is true.
					wrapText = Boolean.Parse( parameter[ 1 ].Trim() );
				}
				else if( param == "translate" )
				{
					translateID = parameter[ 1 ].Trim();
				}
				else
				{
           			UnityEngine.Debug.Log( "GUIPresetLoader.ParseTextField: unknown param: " + param );
				}
			}
        }
		
		if( itemSetup.source == string.Empty )
			return;
	
        GUIConfigTextField textField = FindConfigTextField( itemSetup.source );
	
		if( textField == null )
		{
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseTextField: can't find in configs text field with id: " + itemSetup.source );
			return;
		}
			
		// Unknown means no align parameter was given, so the config's alignment applies; an
		// explicit align value overrides it.
		if( alignment == GUITextAlignment.Unknown )
			alignment = textField.textAlignment;
	
		IGUITextField item = CreateTextField( id, itemSetup.positionType, textField, alignment, fontID );
		
		if( wrapText )
			item.WrapText = true;
        
        preset.Add( item );
		itemSetup.InitItem( preset, item );
		
		// The translation link is added only after the item is in the preset and has been
		// initialised.
		if( translateID != string.Empty )
			preset.AddTranslate( item, translateID );
	}
	
	void ParseProgressBar( string[] lines, ref int index )
	{
		string id = string.Empty;
		// Defaults that apply when the block gives no type parameter.
		GUIProgressBarType type = GUIProgressBarType.LeftToRight;
		
		string barID = string.Empty;
		
		string[] parameter = lines[ index++ ].Split( new string[]{ " " }, StringSplitOptions.RemoveEmptyEntries );
		if( parameter.Length != 2 )
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseProgressBar: no id specified" );
		else
			id = parameter[ 1 ].Trim();
		
		GUIItemSetup itemSetup = new GUIItemSetup( id );
		
        while( index < lines.Length )
        {
            if( lines[ index ].Contains( END_TAG ) )
                break;
                        
            parameter = ParseParams( lines[ index++ ] );
			if(  parameter.Length == 2 )
			{
				string param = parameter[ 0 ].Trim();
				if( itemSetup.Parse( parameter ) )
					continue;
				else if( param == "type" )
				{
					type = (GUIProgressBarType)Enum.Parse( typeof( GUIProgressBarType ), parameter[ 1 ].Trim() );
				}
				else if( param == "bar" )
				{
					barID = parameter[ 1 ].Trim();
				}
				else
				{
           			UnityEngine.Debug.Log( "GUIPresetLoader.ParseProgressBar: unknown param: " + param );
				}
			}

        }
		
		if( itemSetup.source == string.Empty )
			return;
		
		// The background is looked up as an image first and then through FindConfigRect. Here an
		// image therefore wins over a rect with the same id, which is the reverse of
		// FindConfigRect's own order.
		GUIConfigRect background = FindConfigImage( itemSetup.source );
		
		if( background == null )
			background = FindConfigRect( itemSetup.source );
		
		if( background == null )
		{
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseProgressBar: can't find in configs image nor rect with id: " + itemSetup.source ); 
			return;
		}
		
		// The bar must be an image config. It is checked only after the background has been found,
		// so a block missing both logs only the background error.
		if( barID == string.Empty )
		{
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseProgressBar: no barID specified" );
			return;
		}
		
		GUIConfigImage progress = FindConfigImage( barID );
		if( progress == null )
		{
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseProgressBar: can't find in configs image with id: " + barID );
			return;
		}

		// Only the bar itself is added to the preset. Its background and progress parts, named
		// id_background and id_progress, are passed to its constructor.
		IGUIProgressBar item = CreateProgressBar( id, itemSetup.positionType, type, background, progress );
        preset.Add( item );
		itemSetup.InitItem( preset, item );
	}
	
	void ParseSlider( string[] lines, ref int index )
	{
		string id = string.Empty;
		GUISliderType type = GUISliderType.LeftToRight;
		
		string thumbID = string.Empty;
		
		string[] parameter = lines[ index++ ].Split( new string[]{ " " }, StringSplitOptions.RemoveEmptyEntries );
		if( parameter.Length != 2 )
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseSlider: no id specified" );
		else
			id = parameter[ 1 ].Trim();
		
		GUIItemSetup itemSetup = new GUIItemSetup( id );
		
        while( index < lines.Length )
        {
            if( lines[ index ].Contains( END_TAG ) )
                break;
                        
            parameter = ParseParams( lines[ index++ ] );
			if(  parameter.Length == 2 )
			{
				string param = parameter[ 0 ].Trim();
				if( itemSetup.Parse( parameter ) )
					continue;
				else if( param == "type" )
				{
					type = (GUISliderType)Enum.Parse( typeof( GUISliderType ), parameter[ 1 ].Trim() );
				}
				else if( param == "thumb" )
				{
					thumbID = parameter[ 1 ].Trim();
				}
				else
				{
           			UnityEngine.Debug.Log( "GUIPresetLoader.ParseSlider: unknown param: " + param );
				}
			}

        }
		
		if( itemSetup.source == string.Empty )
			return;
		
		// Same lookup as the progress bar: image before rect for the background, and the thumb
		// must be an image config.
		GUIConfigRect background = FindConfigImage( itemSetup.source );
		
		if( background == null )
			background = FindConfigRect( itemSetup.source );
		
		if( background == null )
		{
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseSlider: can't find in configs image nor rect with id: " + itemSetup.source ); 
			return;
		}
		
		if( thumbID == string.Empty )
		{
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseSlider: no thumbID specified" );
			return;
		}
		
		GUIConfigImage progress = FindConfigImage( thumbID );
		if( progress == null )
		{
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseSlider: can't find in configs image with id: " + thumbID );
			return;
		}

		IGUISlider item = CreateSlider( id, itemSetup.positionType, type, background, progress );
        preset.Add( item );
		itemSetup.InitItem( preset, item );
	}
	
	void ParseGroup( string[] lines, ref int index )
	{
		string id = string.Empty;
		// All three flags default to false and change only through explicit true or false values.
		bool scrollable = false;
		bool containsButtons = false;
		bool bounded = false;
		
		string[] parameter = lines[ index++ ].Split( new string[]{ " " }, StringSplitOptions.RemoveEmptyEntries );
		if( parameter.Length != 2 )
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseGroup: no id specified" );
		else
			id = parameter[ 1 ].Trim();
		
		GUIItemSetup itemSetup = new GUIItemSetup( id );
		
        while( index < lines.Length )
        {
            if( lines[ index ].Contains( END_TAG ) )
                break;
                        
            parameter = ParseParams( lines[ index++ ] );
			if(  parameter.Length == 2 )
			{
				string param = parameter[ 0 ].Trim();
				if( itemSetup.Parse( parameter ) )
					continue;
				else if( param == "scrollable" )
				{
					scrollable = Boolean.Parse( parameter[ 1 ].Trim() );
				}
				else if( param == "contains_buttons" )
				{
					containsButtons = Boolean.Parse( parameter[ 1 ].Trim() );
				}
				else if( param == "bounded" )
				{
					bounded = Boolean.Parse( parameter[ 1 ].Trim() );
				}
				else
				{
           			UnityEngine.Debug.Log( "GUIPresetLoader.ParseGroup: unknown param: " + param );
				}
			}

        }
		
		if( itemSetup.source == string.Empty )
			return;
		
		// A group takes only bounds from the config, so a rect, image or text field id all work
		// here.
		GUIConfigRect configRect = FindConfigRect( itemSetup.source );
		
		if( configRect == null )
		{
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseGroup: can't find in configs rect with id: " + itemSetup.source );
			return;
		}

		IGUIGroup item = CreateGroup( id, itemSetup.positionType, scrollable, containsButtons, bounded, configRect );
        preset.Add( item );
		itemSetup.InitItem( preset, item );
	}
	
	void ParseScrollBox( string[] lines, ref int index )
	{
		string id = string.Empty;
		// Vertical unless a type parameter names another GUIScrollBoxType member.
		GUIScrollBoxType type = GUIScrollBoxType.Vertical;
		
		string[] parameter = lines[ index++ ].Split( new string[]{ " " }, StringSplitOptions.RemoveEmptyEntries );
		if( parameter.Length != 2 )
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseScrollBox: no id specified" );
		else
			id = parameter[ 1 ].Trim();
		
		GUIItemSetup itemSetup = new GUIItemSetup( id );
		
        while( index < lines.Length )
        {
            if( lines[ index ].Contains( END_TAG ) )
                break;
                        
            parameter = ParseParams( lines[ index++ ] );
			if(  parameter.Length == 2 )
			{
				string param = parameter[ 0 ].Trim();
				if( itemSetup.Parse( parameter ) )
					continue;
				else if( param == "type" )
				{
					type = (GUIScrollBoxType)Enum.Parse( typeof( GUIScrollBoxType ), parameter[ 1 ].Trim() );
				}
				else
				{
           			UnityEngine.Debug.Log( "GUIPresetLoader.ParseScrollBox: unknown param: " + param );
				}
			}

        }
		
		if( itemSetup.source == string.Empty )
			return;
		
		GUIConfigRect configRect = FindConfigRect( itemSetup.source );
		
		if( configRect == null )
		{
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseScollBox: can't find in configs rect with id: " + itemSetup.source );
			return;
		}

		IGUIScrollBox item = CreateScrollBox( id, itemSetup.positionType, type, configRect );
        preset.Add( item );
		itemSetup.InitItem( preset, item );
	}
	
	/// <summary>
	/// Attaches button behaviour to an item that is already in the preset instead of creating one.
	/// Its block must therefore come after the item's block, either in this file or in a preset
	/// loaded earlier. It uses no GUIItemSetup and treats the header id as the target item's id.
	/// </summary>
	void ParseButton( string[] lines, ref int index )
	{
        string id = string.Empty;
		UnityEngine.RectOffset border = new UnityEngine.RectOffset();
		
		bool pushOnBegin = true;
		bool holdTouch = true;
		
		string pushedSpriteID = string.Empty;
		
        // Sound played on click by default; a sound value of none, or an empty value, turns the
        // sound observer off.
        string onClick = "gui_default_click";
		string observerName = string.Empty;
		string observerParams = string.Empty;
		
		string[] parameter = lines[ index++ ].Split( new string[]{ " " }, StringSplitOptions.RemoveEmptyEntries );
		if( parameter.Length != 2 )
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseButton: no id specified" );
		else
			id = parameter[ 1 ].Trim();
		
		while( index < lines.Length )
        {
            if( lines[ index ].Contains( END_TAG ) )
                break;
                        
            parameter = ParseParams( lines[ index++ ] );
			if(  parameter.Length == 2 )
			{
				string param = parameter[ 0 ].Trim();
				
				if( param == "push_on_begin" )
				{
					pushOnBegin = Boolean.Parse( parameter[ 1 ].Trim() );
				}
				else if( param == "hold_touch" )
				{
					holdTouch = Boolean.Parse( parameter[ 1 ].Trim() );
				}
				else if( param == "pushed_sprite" )
				{
					pushedSpriteID = parameter[ 1 ].Trim();
				}
				else if( param == "sound" )
				{
					onClick = parameter[ 1 ].Trim();
				}
				else if( param == "border" )
				{
                    // Expects four whitespace-separated integers in the order left, right, top,
                    // bottom. For example, "border: 4 6 2 2" gives left 4, right 6, top 2, bottom
                    // 2. Any other count logs and keeps the all-zero border. A token that is not
                    // an integer makes Int32.Parse throw.
                    string[] borderParam = parameter[ 1 ].Split(  new string[]{ " " }, StringSplitOptions.RemoveEmptyEntries );
                    if( borderParam.Length == 4 )
                    {
                        border.left =  Int32.Parse( borderParam[ 0 ].Trim() );
                        border.right =  Int32.Parse( borderParam[ 1 ].Trim() );
                        border.top =  Int32.Parse( borderParam[ 2 ].Trim() );
                        border.bottom =  Int32.Parse( borderParam[ 3 ].Trim() );
                    }
                    else
                    {
                        UnityEngine.Debug.Log( "GUIPresetLoader.ParseButton: wrong border params count: " + borderParam.Length );
                    }
				}
				else if( observerName == string.Empty )
				{
					observerName = param;
					observerParams = parameter[ 1 ].Trim();
				}
				else
				{
           			UnityEngine.Debug.Log( "GUIPresetLoader.ParseButton: unknown param: " + param );
				}
			}

        }
		
		// Without an id there is no item to attach to, so nothing is added.
		if( id == string.Empty )
			return;
		
		IGUIItem item = preset.GetItem( id );
		
		if( item == null )
		{
			UnityEngine.Debug.Log( "GUIPresetLoader.ParseButton: can't find in presets item with id: " + id );
			return;
		}
		
		GUIButton button = preset.AddButton( item, border, pushOnBegin, holdTouch, observerName, observerParams );
		// A pushed sprite applies only to image items; for any other item the parameter is ignored
		// without a log entry.
		if( pushedSpriteID != string.Empty && item is IGUIImage )
		{
			IGUISprite pushedSprite = FindOrCreateSprite( pushedSpriteID );
			if( pushedSprite == null )
			{
				UnityEngine.Debug.Log( "GUIPresetLoader.ParseButton: can't find in presets sprite with id: " + pushedSpriteID );
			}
			else
			{	
				preset.AddButtonPushObserver( button, item as IGUIImage, pushedSprite );	
			}
		}
		
		if( onClick != string.Empty && onClick != "none" )
			preset.AddButtonSoundObserver( button, onClick );
	}
	
#region factory functions
	
	/// <summary>
	/// Each factory picks the UGUI class (ending in U) or the SpriteManager class (ending in S)
	/// from preset.DrawMode. For any other mode it logs and returns null.
	/// </summary>
	public IGUIFont CreateFont( UnityEngine.TextAsset textAsset )
	{
		if( preset.DrawMode == GUIDrawMode.UGUI )
		{
			return new GUIFontU( preset, textAsset );
		}
		else if( preset.DrawMode == GUIDrawMode.SpriteManager )
		{
			return new GUIFontS( preset, textAsset );
		}
		
		UnityEngine.Debug.Log( "GUIPresetLoader.CreateFont unknown preset draw mode: " + preset.DrawMode );
		
		return null;
	}
	
	public IGUISprite CreateSprite( string id, GUIConfigImage image )
	{
		if( preset.DrawMode == GUIDrawMode.UGUI )
		{
			// Sprites get an empty screen rect and carry only the image's UV rect plus the atlas
			// or sprite manager named by the config.
			return new GUISpriteU( preset, id, new UnityEngine.Rect(), image.UVRect, preset.GetAtlas( image.atlasName ) );
		}
		else if( preset.DrawMode == GUIDrawMode.SpriteManager )
		{
			return new GUISpriteS( preset, id, new UnityEngine.Rect(), image.UVRect, preset.GetSpriteManager( image.atlasName ) );
		}
		
		UnityEngine.Debug.Log( "GUIPresetLoader.CreateTextField: unknown preset draw mode: " + preset.DrawMode );
		
		return null;
	}

	public IGUIImage CreateImage( string id, GUIPositionType positionType, GUIConfigImage image )
	{
		if( preset.DrawMode == GUIDrawMode.UGUI )
		{
			return new GUIImageU( preset, id, positionType, image.x, image.y, image.width, image.height, image.u, image.v, image.uWidth, image.vHeight, preset.GetAtlas( image.atlasName ) );
		}
		else if( preset.DrawMode == GUIDrawMode.SpriteManager )
		{
			return new GUIImageS( preset, id, positionType, image.x, image.y, image.width, image.height, image.u, image.v, image.uWidth, image.vHeight, preset.GetSpriteManager( image.atlasName ) );
		}
		
		UnityEngine.Debug.Log( "GUIPresetLoader.CreateImage: unknown preset draw mode: " + preset.DrawMode );
		
		return null;
	}
	
	/// <summary>
	/// Copies position and size from an existing image's ScreenRect, truncating toward zero (12.7
	/// becomes 12). It also copies the UV rect and takes the atlas named by the image's sprite.
	/// </summary>
	public IGUIImage CreateImage( string id, GUIPositionType positionType, IGUIImage image )
	{
		if( preset.DrawMode == GUIDrawMode.UGUI )
		{
			return new GUIImageU( 
				preset, 
				id, 
				positionType, 
				(int)image.ScreenRect.x, 
				(int)image.ScreenRect.y,  
				(int)image.ScreenRect.width, 
				(int)image.ScreenRect.height, 
				image.UVRect.x, image.UVRect.y, 
				image.UVRect.width, 
				image.UVRect.height,
				preset.GetAtlas( image.Sprite.AtlasName ) );
		}
		else if( preset.DrawMode == GUIDrawMode.SpriteManager )
		{
			return new GUIImageS( 
				preset, 
				id, 
				positionType,
				(int)image.ScreenRect.x,
				(int)image.ScreenRect.y, 
				(int)image.ScreenRect.width, 
				(int)image.ScreenRect.height, 
				image.UVRect.x, 
				image.UVRect.y, 
				image.UVRect.width, 
				image.UVRect.height,
				preset.GetSpriteManager( image.Sprite.AtlasName ) );
		}
		
		UnityEngine.Debug.Log( "GUIPresetLoader.CreateImage: unknown preset draw mode: " + preset.DrawMode );
		
		return null;
	}
	
	public IGUITextField CreateTextField( string id, GUIPositionType positionType, GUIConfigTextField textField, GUITextAlignment alignment, string fontID )
	{
		if( preset.DrawMode == GUIDrawMode.UGUI )
		{
			return new GUITextFieldU( 
				preset, 
				id, 
				positionType,
				textField.x, 
				textField.y, 
				textField.width, 
				textField.height, 
				alignment,
				fontID );
		}
		else if( preset.DrawMode == GUIDrawMode.SpriteManager )
		{
			return new GUITextFieldS( 
				preset, 
				id, 
				positionType,
				textField.x, 
				textField.y, 
				textField.width, 
				textField.height, 
				alignment,
				fontID );
		}
		
		UnityEngine.Debug.Log( "GUIPresetLoader.CreateTextField: unknown preset draw mode: " + preset.DrawMode );
		
		return null;
	}
	
	public IGUIProgressBar CreateProgressBar( 
		string id, 
		GUIPositionType positionType,
		GUIProgressBarType progressBarType, 
		GUIConfigRect configBackground, 
		GUIConfigImage configProgress )
	{
		IGUIItem background = null;
		
		// The runtime type of the config decides the kind of background: an image config makes an
		// image item, and any other rect config makes a GUIRect with the config's bounds. Both
		// parts share the bar's position type.
		if( configBackground is GUIConfigImage )
		{
			background = CreateImage( id + "_background", positionType, configBackground as GUIConfigImage );
		}
		else
		{
			background = new GUIRect( preset, id + "_background", positionType, configBackground.Rect );
		}
		
		IGUIImage progress = CreateImage( id + "_progress", positionType, configProgress );
		
		return new GUIProgressBar( preset, id, progressBarType, background, progress );
	}
	
	public IGUISlider CreateSlider( 
		string id,
		GUIPositionType positionType,
		GUISliderType sliderType, 
		GUIConfigRect configBackground, 
		GUIConfigImage configThumb )
	{
		IGUIItem background = null;
		
		if( configBackground is GUIConfigImage )
		{
			background = CreateImage( id + "_background", positionType, configBackground as GUIConfigImage );
		}
		else
		{
			background = new GUIRect( preset, id + "_background", positionType, configBackground.Rect );
		}
		
		// The thumb item is named id_progress, the same suffix the progress bar uses for its
		// moving part.
		IGUIImage thumb = CreateImage( id + "_progress", positionType, configThumb );
		
		return new GUISlider( preset, id, sliderType, background, thumb );
	}

	/// <summary>
	/// Uses only the config's position and size; texture data in an image config is not used by a
	/// group.
	/// </summary>
	public IGUIGroup CreateGroup( string id, GUIPositionType positionType, bool scrollable, bool containsButtons, bool bounded, GUIConfigRect configRect )
	{
		return new GUIGroup( preset, id, positionType, configRect.x, configRect.y, configRect.width, configRect.height, scrollable, containsButtons, bounded );
	}
	
	public IGUIScrollBox CreateScrollBox( string id, GUIPositionType positionType, GUIScrollBoxType scrollBoxType, GUIConfigRect configRect )
	{
		return new GUIScrollBox( preset, id, positionType, configRect.x, configRect.y, configRect.width, configRect.height, scrollBoxType );
	}
	
	
#endregion
	
}
