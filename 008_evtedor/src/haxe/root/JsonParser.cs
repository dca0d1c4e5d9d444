/*
 * Parses JSON text held in a File into a tree where each node pairs a JsonValue with its source
 * position, built by mkPos from the file and two offsets. A single cursor, pos, is shared by every
 * method. nextChar reads and advances it, parseRec dispatches on the next non-whitespace character
 * and recurses for array elements and object values, and parseString decodes a string whose
 * opening quote was already consumed. Errors are thrown as JsonError with a position, and
 * invalidChar steps pos back one so the reported character is the one just read. On top of the
 * usual syntax checks, it rejects null literals and duplicate object keys, and integral numbers
 * come back as JInt.
 */
namespace haxe.root {
    public class JsonParser : global::haxe.lang.HxObject {
        
        public JsonParser(global::haxe.lang.EmptyObject empty) {
        }
        
        public JsonParser(global::haxe.root.File @file) {
            unchecked {
                global::haxe.root.JsonParser.__hx_ctor__JsonParser(this, @file);
            }
        }
        
        
        /// <summary>
        /// pos starts at 0, so parsing begins at the first character of the file content. Nothing
        /// in the class resets it afterwards.
        /// </summary>
        protected static void __hx_ctor__JsonParser(global::haxe.root.JsonParser __hx_this, global::haxe.root.File @file) {
            unchecked {
                __hx_this.@file = @file;
                __hx_this.pos = 0;
            }
        }
        
        
        public global::haxe.root.File @file;
        
        /// <summary>
        /// Index of the next character to read. After nextChar it is one past the character
        /// returned, which is why positions below often use pos - 1 or step back with --pos.
        /// </summary>
        public int pos;
        
        /// <summary>
        /// Builds the position record: a dynamic object holding the file and the two numeric
        /// bounds.
        /// </summary>
        public virtual object mkPos(int min, int max) {
            unchecked {
                return ((global::haxe.lang.DynamicObject) (new global::haxe.lang.DynamicObject(new int[]{1136381564}, new object[]{this.@file}, new int[]{5442212, 5443986}, new double[]{((double) (max) ), ((double) (min) )})) );
            }
        }
        
        
        /// <summary>
        /// Returns the code of the character at pos and advances pos every time, even past the end.
        /// Out-of-range indexes yield -1; the unsigned cast also catches negative ones.
        /// </summary>
        private int nextChar() {
            unchecked {
                string content = this.@file.@content;
                int index = this.pos ++ ;
                return ( ((uint) (index) ) < content.Length ) ? ((int) (content[index]) ) : -1;
            }
        }
        
        
        /// <summary>
        /// Reads one value starting at pos, skipping leading whitespace, and leaves pos just after
        /// the value. The character that ends a number is pushed back, so the caller sees it.
        /// </summary>
        public virtual object parseRec() {
            unchecked {
                while (true) {
                    int c = this.nextChar();
                    switch (c) {
                        // Space, tab, line feed and carriage return only break out of the switch,
                        // and the loop reads on.
                        case 32: case 9: case 10: case 13:
                        {
                            break;
                        }
                        
                        
                        // A double quote opens a string. min is the index just after the quote,
                        // and the node spans to just after the closing quote.
                        case 34:
                        {
                            int min = this.pos;
                            string s = this.parseString();
                            return ((global::haxe.lang.DynamicObject) (new global::haxe.lang.DynamicObject(new int[]{5594516, 834174833}, new object[]{((object) (this.mkPos(min, this.pos)) ), ((object) (global::haxe.root.JsonValue.JString(s)) )}, new int[]{}, new double[]{})) );
                        }
                        
                        
                        // A minus sign or any digit starts a number. The inner loop checks each
                        // character against a set of flags, and once a non-number character ends
                        // the number, the text goes to Std.parseFloat.
                        case 45: case 48: case 49: case 50: case 51: case 52: case 53: case 54: case 55: case 56: case 57:
                        {
                            int start = this.pos;
                            // pos is already past the first character, so numStart points at it
                            // and the later substring includes the sign or first digit.
                            int numStart = ( this.pos - 1 );
                            // plus is set when the number began with a minus sign and stays set
                            // until a digit follows. In that case nonZero starts false, so a lone
                            // minus is rejected at the end.
                            bool plus = ( c == 45 );
                            bool nonZero = ! (plus)
                            ;
                            // zero marks a leading 0, so a following digit is rejected unless a
                            // dot came first: 01 fails while 0.1 passes.
                            bool zero = ( c == 48 );
                            bool dot = false;
                            bool e1 = false;
                            bool e2 = false;
                            bool end = false;
                            while (true) {
                                c = this.nextChar();
                                switch (c) {
                                    // A sign is accepted only after an exponent marker has been
                                    // seen, and only once. nonZero becomes false, so the number
                                    // cannot end on the sign.
                                    case 43: case 45:
                                    {
                                        if (! (( e1 && ( e2 == false ) )) ) {
                                            this.invalidNumber(numStart);
                                        }
                                        nonZero = false;
                                        e2 = true;
                                        break;
                                    }
                                    
                                    
                                    // A dot is accepted only once and not while the leading minus
                                    // is still unresolved. It clears nonZero, so 1. with no digits
                                    // after it is rejected.
                                    case 46:
                                    {
                                        if (! (( plus == false && dot == false )) ) {
                                            this.invalidNumber(numStart);
                                        }
                                        nonZero = false;
                                        dot = true;
                                        break;
                                    }
                                    
                                    
                                    // After a leading minus, a 0 sets the zero flag as a leading 0
                                    // would, so -01 fails and -0.5 passes.
                                    case 48:
                                    {
                                        if (! (( zero == false || dot )) ) {
                                            this.invalidNumber(numStart);
                                        }
                                        if (plus) {
                                            plus = false;
                                            zero = true;
                                        }
                                        nonZero = true;
                                        break;
                                    }
                                    
                                    
                                    // Digits 1 to 9 clear the zero flag and the minus marker, and
                                    // allow the number to end here.
                                    case 49: case 50: case 51: case 52: case 53: case 54: case 55: case 56: case 57:
                                    {
                                        if (! (( zero == false || dot )) ) {
                                            this.invalidNumber(numStart);
                                        }
                                        if (plus) {
                                            plus = false;
                                        }
                                        nonZero = true;
                                        zero = false;
                                        break;
                                    }
                                    
                                    
                                    // An exponent marker (e or E) is refused after a bare minus,
                                    // while the zero flag is set, or a second time. A digit must
                                    // follow it before the number may end.
                                    case 69: case 101:
                                    {
                                        if (( ( plus || zero ) || e1 )) {
                                            this.invalidNumber(numStart);
                                        }
                                        nonZero = false;
                                        e1 = true;
                                        break;
                                    }
                                    
                                    
                                    // Any other character ends the number. It must come right
                                    // after a digit, and pos steps back so the caller reads the
                                    // terminator again.
                                    default:
                                    {
                                        if (! (nonZero) ) {
                                            this.invalidNumber(numStart);
                                        }
                                        -- this.pos;
                                        end = true;
                                        break;
                                    }
                                    
                                }
                                
                                if (end) {
                                    break;
                                }
                            }
                            
                            // Parses the text from numStart up to the terminator. For 12 followed
                            // by a comma, pos ends two past numStart, so the text parsed is 12.
                            double f = ((double) (Std.parseFloat(global::haxe.lang.StringExt.substr(this.@file.@content, numStart, ( this.pos - numStart ))))) ;
                            // Whole values become JInt: 12 and 1.0 both yield JInt. For 1.5 the
                            // truncated 1 differs from f, so the result stays JFloat.
                            int i = ((int) (f) );
                            return ((global::haxe.lang.DynamicObject) (new global::haxe.lang.DynamicObject(new int[]{5594516, 834174833}, new object[]{((object) (this.mkPos(start, this.pos)) ), ((object) (( ( ((double) (i) ) == f ) ? global::haxe.root.JsonValue.JInt(i) : global::haxe.root.JsonValue.JFloat(f) )) )}, new int[]{}, new double[]{})) );
                        }
                        
                        
                        // In arrays, comma is null before the first element, true after an element
                        // and false after a comma, which is how misplaced commas are caught.
                        case 91:
                        {
                            int start = this.pos;
                            global::haxe.root.Array arr = new global::haxe.root.Array(new object[]{});
                            object comma = null;
                            while (true) {
                                switch (this.nextChar()) {
                                    case 9: case 10: case 13: case 32:
                                    {
                                        break;
                                    }
                                    
                                    
                                    // A comma is only valid right after an element, so [,1] and
                                    // [1,,2] raise an invalid-char error.
                                    case 44:
                                    {
                                        if (global::haxe.lang.Runtime.toBool(comma)) {
                                            comma = false;
                                        }
                                        else {
                                            this.invalidChar();
                                        }
                                        break;
                                    }
                                    
                                    
                                    // A closing bracket right after a comma is refused, so [1,]
                                    // fails. [] passes because comma is still null, and it returns
                                    // an empty array.
                                    case 93:
                                    {
                                        if (global::haxe.lang.Runtime.eq(comma, false)) {
                                            this.invalidChar();
                                        }
                                        
                                        return ((global::haxe.lang.DynamicObject) (new global::haxe.lang.DynamicObject(new int[]{5594516, 834174833}, new object[]{((object) (this.mkPos(start, this.pos)) ), ((object) (global::haxe.root.JsonValue.JArray(arr)) )}, new int[]{}, new double[]{})) );
                                    }
                                    
                                    
                                    // Any other character starts an element. An element right
                                    // after another without a comma fails. pos steps back so the
                                    // recursive call sees the element's first character.
                                    default:
                                    {
                                        if (global::haxe.lang.Runtime.toBool(comma)) {
                                            this.invalidChar();
                                        }
                                        -- this.pos;
                                        arr.push(this.parseRec());
                                        comma = true;
                                        break;
                                    }
                                    
                                }
                                
                            }
                            
                        }
                        
                        
                        // After f, the next four characters must spell alse. Each check runs only
                        // if the previous one passed, so reading stops at the first mismatch.
                        case 102:
                        {
                            int start = this.pos;
                            bool invalid0 = false;
                            bool invalid1 = false;
                            bool invalid2 = false;
                            switch (this.nextChar()) {
                                case 97:
                                {
                                    invalid2 = ( this.nextChar() != 108 );
                                    
                                    break;
                                }
                                
                                
                                default:
                                {
                                    invalid2 = true;
                                    break;
                                }
                                
                            }
                            
                            if (! (invalid2) ) {
                                invalid1 = ( this.nextChar() != 115 );
                                
                            }
                            else {
                                invalid1 = true;
                            }
                            
                            if (! (invalid1) ) {
                                invalid0 = ( this.nextChar() != 101 );
                                
                            }
                            else {
                                invalid0 = true;
                            }
                            
                            if (invalid0) {
                                // On a mismatch pos returns to just after the f, and invalidChar
                                // steps back once more, so the error points at the f itself.
                                this.pos = start;
                                this.invalidChar();
                            }
                            
                            return ((global::haxe.lang.DynamicObject) (new global::haxe.lang.DynamicObject(new int[]{5594516, 834174833}, new object[]{((object) (this.mkPos(start, this.pos)) ), ((object) (global::haxe.root.JsonValue.JBool(false)) )}, new int[]{}, new double[]{})) );
                        }
                        
                        
                        // null is recognised only in order to reject it. A well-formed null always
                        // throws Null is not allowed, positioned from the n to just past the
                        // literal; a misspelling gets the usual invalid-char error at the n.
                        case 110:
                        {
                            int start = this.pos;
                            bool invalid0 = false;
                            bool invalid1 = false;
                            switch (this.nextChar()) {
                                case 117:
                                {
                                    invalid1 = ( this.nextChar() != 108 );
                                    
                                    break;
                                }
                                
                                
                                default:
                                {
                                    invalid1 = true;
                                    break;
                                }
                                
                            }
                            
                            if (! (invalid1) ) {
                                invalid0 = ( this.nextChar() != 108 );
                                
                            }
                            else {
                                invalid0 = true;
                            }
                            
                            if (invalid0) {
                                this.pos = start;
                                this.invalidChar();
                            }
                            
                            -- this.pos;
                            throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.JsonError("Null is not allowed", this.mkPos(( start - 1 ), ( this.pos + 1 ))));
                        }
                        
                        
                        // true is checked the same way as false and returns JBool(true), spanning
                        // from just after the t to just after the final e.
                        case 116:
                        {
                            int start = this.pos;
                            bool invalid0 = false;
                            bool invalid1 = false;
                            switch (this.nextChar()) {
                                case 114:
                                {
                                    invalid1 = ( this.nextChar() != 117 );
                                    
                                    break;
                                }
                                
                                
                                default:
                                {
                                    invalid1 = true;
                                    break;
                                }
                                
                            }
                            
                            if (! (invalid1) ) {
                                invalid0 = ( this.nextChar() != 101 );
                                
                            }
                            else {
                                invalid0 = true;
                            }
                            
                            if (invalid0) {
                                this.pos = start;
                                this.invalidChar();
                            }
                            
                            return ((global::haxe.lang.DynamicObject) (new global::haxe.lang.DynamicObject(new int[]{5594516, 834174833}, new object[]{((object) (this.mkPos(start, this.pos)) ), ((object) (global::haxe.root.JsonValue.JBool(true)) )}, new int[]{}, new double[]{})) );
                        }
                        
                        
                        // Objects collect fields in source order; each entry holds the key
                        // position, the value and the key. hash only records which keys were seen,
                        // for the duplicate check. s holds a key waiting for its colon, sp holds
                        // its position, and comma uses the same null/true/false states as in
                        // arrays.
                        case 123:
                        {
                            int start = this.pos;
                            global::haxe.root.Array arr = new global::haxe.root.Array(new object[]{});
                            global::haxe.ds.StringMap hash = new global::haxe.ds.StringMap();
                            string s = null;
                            object sp = null;
                            object comma = null;
                            while (true) {
                                switch (this.nextChar()) {
                                    case 9: case 10: case 13: case 32:
                                    {
                                        break;
                                    }
                                    
                                    
                                    // A key that follows a value without a comma is refused. A
                                    // repeated key throws Duplicate object field with the key's
                                    // position.
                                    case 34:
                                    {
                                        if (global::haxe.lang.Runtime.toBool(comma)) {
                                            this.invalidChar();
                                        }
                                        int sm = this.pos;
                                        s = this.parseString();
                                        sp = this.mkPos(sm, this.pos);
                                        if (hash.exists(s)) {
                                            throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.JsonError(global::haxe.lang.Runtime.concat("Duplicate object field ", s), sp));
                                        }
                                        break;
                                    }
                                    
                                    
                                    case 44:
                                    {
                                        if (global::haxe.lang.Runtime.toBool(comma)) {
                                            comma = false;
                                        }
                                        else {
                                            this.invalidChar();
                                        }
                                        break;
                                    }
                                    
                                    
                                    // A colon needs a pending key. The key is marked as seen
                                    // before the value is parsed; then the entry is stored and the
                                    // pending key cleared.
                                    case 58:
                                    {
                                        if (s == null) {
                                            this.invalidChar();
                                        }
                                        hash.@set(s, true);
                                        object arr1 = default(object);
                                        object value = this.parseRec();
                                        arr1 = ((object) (new global::haxe.lang.DynamicObject(new int[]{746841097, 834174833, 1224700491}, new object[]{sp, value, s}, new int[]{}, new double[]{})) )
                                        ;
                                        arr.push(arr1);
                                        s = null;
                                        sp = null;
                                        comma = true;
                                        break;
                                    }
                                    
                                    
                                    // Closing is refused while a key still waits for its value, or
                                    // right after a comma. {} is accepted because comma is still
                                    // null.
                                    case 125:
                                    {
                                        if (( ( s != null ) || global::haxe.lang.Runtime.eq(comma, false) )) {
                                            this.invalidChar();
                                        }
                                        
                                        return ((global::haxe.lang.DynamicObject) (new global::haxe.lang.DynamicObject(new int[]{5594516, 834174833}, new object[]{((object) (this.mkPos(start, this.pos)) ), ((object) (global::haxe.root.JsonValue.JObject(arr)) )}, new int[]{}, new double[]{})) );
                                    }
                                    
                                    
                                    // Any other character inside an object is invalid, including a
                                    // value that has no key.
                                    default:
                                    {
                                        this.invalidChar();
                                        break;
                                    }
                                    
                                }
                                
                            }
                            
                        }
                        
                        
                        // Characters that cannot start a value raise an invalid-char error,
                        // including the -1 returned at the end of input.
                        default:
                        {
                            this.invalidChar();
                            break;
                        }
                        
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Called with pos just after the opening quote. Without escapes the result is one
        /// substring of the content. The first backslash switches to a buffer that collects the raw
        /// runs between escapes plus each decoded escape. Example: for a\nb between quotes, the run
        /// a is copied, the escape adds a newline, start moves past it, and b is copied at the
        /// closing quote.
        /// </summary>
        public virtual string parseString() {
            unchecked {
                int start = this.pos;
                global::haxe.root.StringBuf buf = default(global::haxe.root.StringBuf);
                while (true) {
                    int c = this.nextChar();
                    if (( c == 34 )) {
                        break;
                    }
                    
                    if (( c == 92 )) {
                        if (buf == null) {
                            buf = new global::haxe.root.StringBuf();
                        }
                        
                        // Copies the raw run from start up to the backslash, not including it; pos
                        // is already one past the backslash, hence the - 1.
                        buf.b.Append(this.@file.@content, start, ( ( this.pos - start ) - 1 ));
                        c = this.nextChar();
                        switch (c) {
                            // Quote, slash and backslash stand for themselves.
                            case 34: case 47: case 92:
                            {
                                buf.b.Append(((char) (c) ));
                                break;
                            }
                            
                            
                            case 98:
                            {
                                buf.b.Append('\b');
                                break;
                            }
                            
                            
                            case 102:
                            {
                                buf.b.Append('\f');
                                break;
                            }
                            
                            
                            case 110:
                            {
                                buf.b.Append('\n');
                                break;
                            }
                            
                            
                            case 114:
                            {
                                buf.b.Append('\r');
                                break;
                            }
                            
                            
                            case 116:
                            {
                                buf.b.Append('\t');
                                break;
                            }
                            
                            
                            case 117:
                            {
                                int uc = global::haxe.lang.Runtime.toInt(Std.parseInt(global::haxe.lang.Runtime.concat("0x", global::haxe.lang.StringExt.substr(this.@file.@content, this.pos, 4))));
                                this.pos += 4;
                                buf.b.Append(((char) (uc) ));
                                break;
                            }
                            
                            
                            // Any other escape letter throws, positioned at the letter after the
                            // backslash.
                            default:
                            {
                                throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.JsonError(global::haxe.lang.Runtime.concat("Invalid escape sequence \\", new string(((char) (c) ), 1)), this.mkPos(( this.pos - 1 ), ( this.pos - 1 ))));
                            }
                            
                        }
                        
                        
                        // The next raw run starts after the escape.
                        start = this.pos;
                    }
                    else {
                        // Reaching the end of input before the closing quote throws Unclosed
                        // string, positioned at the start of the string.
                        if (( c == -1 )) {
                            throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.JsonError("Unclosed string", this.mkPos(start, start)));
                        }
                        
                    }
                    
                }
                
                // The length leaves out the closing quote, which nextChar has already passed.
                if (buf == null) {
                    return global::haxe.lang.StringExt.substr(this.@file.@content, start, ( ( this.pos - start ) - 1 ));
                }
                
                buf.b.Append(this.@file.@content, start, ( ( this.pos - start ) - 1 ));
                return buf.b.ToString();
            }
        }
        
        
        /// <summary>
        /// Steps pos back to the character just read so the message and position name it, then
        /// throws.
        /// </summary>
        public virtual void invalidChar() {
            unchecked {
                -- this.pos;
                throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.JsonError(global::haxe.lang.Runtime.concat("Invalid char: ", global::haxe.lang.StringExt.charAt(this.@file.@content, this.pos)), this.mkPos(this.pos, this.pos)));
            }
        }
        
        
        /// <summary>
        /// Reports the text from start up to the current pos, with a position ending one before
        /// pos.
        /// </summary>
        public virtual void invalidNumber(int start) {
            unchecked {
                throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.JsonError(global::haxe.lang.Runtime.concat("Invalid number: ", global::haxe.lang.StringExt.substr(this.@file.@content, start, ( this.pos - start ))), this.mkPos(start, ( this.pos - 1 ))));
            }
        }
        
        
        /// <summary>
        /// Numeric write path for the runtime; assigning pos truncates the double to int.
        /// </summary>
        public override double __hx_setField_f(string @field, int hash, double value, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 5594516:
                    {
                        this.pos = ((int) (value) );
                        return value;
                    }
                    
                    
                    default:
                    {
                        return base.__hx_setField_f(@field, hash, value, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Object write path: pos is converted with Runtime.toInt and file is cast; other hashes go
        /// to the base implementation.
        /// </summary>
        public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 5594516:
                    {
                        this.pos = global::haxe.lang.Runtime.toInt(value);
                        return value;
                    }
                    
                    
                    case 1136381564:
                    {
                        this.@file = ((global::haxe.root.File) (value) );
                        return value;
                    }
                    
                    
                    default:
                    {
                        return base.__hx_setField(@field, hash, value, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Method hashes produce Closures bound to this parser; field hashes return pos boxed, or
        /// file.
        /// </summary>
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 652994848:
                    {
                        return new global::haxe.lang.Closure(this, "invalidNumber", 652994848);
                    }
                    
                    
                    case 701410669:
                    {
                        return new global::haxe.lang.Closure(this, "invalidChar", 701410669);
                    }
                    
                    
                    case 208459108:
                    {
                        return new global::haxe.lang.Closure(this, "parseString", 208459108);
                    }
                    
                    
                    case 1450762973:
                    {
                        return new global::haxe.lang.Closure(this, "parseRec", 1450762973);
                    }
                    
                    
                    case 161752278:
                    {
                        return new global::haxe.lang.Closure(this, "mkPos", 161752278);
                    }
                    
                    
                    case 5594516:
                    {
                        return ((object) (this.pos) );
                    }
                    
                    
                    case 1136381564:
                    {
                        return this.@file;
                    }
                    
                    
                    default:
                    {
                        return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Numeric read path, handled here for pos only.
        /// </summary>
        public override double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 5594516:
                    {
                        return ((double) (this.pos) );
                    }
                    
                    
                    default:
                    {
                        return base.__hx_getField_f(@field, hash, throwErrors, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Dynamic call path. invalidNumber and invalidChar always throw, so execution does not go
        /// on from their break.
        /// </summary>
        public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
            unchecked {
                switch (hash) {
                    case 652994848:
                    {
                        this.invalidNumber(global::haxe.lang.Runtime.toInt(dynargs[0]));
                        break;
                    }
                    
                    
                    case 701410669:
                    {
                        this.invalidChar();
                        break;
                    }
                    
                    
                    case 208459108:
                    {
                        return this.parseString();
                    }
                    
                    
                    case 1450762973:
                    {
                        return this.parseRec();
                    }
                    
                    
                    case 161752278:
                    {
                        return this.mkPos(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
                    }
                    
                    
                    default:
                    {
                        return base.__hx_invokeField(@field, hash, dynargs);
                    }
                    
                }
                
                return null;
            }
        }
        
        
        /// <summary>
        /// Adds pos and file before the base class's names.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array baseArr) {
            unchecked {
                baseArr.push("pos");
                baseArr.push("file");
                {
                    base.__hx_getFields(baseArr);
                }
            }
        }
        
    }
}
