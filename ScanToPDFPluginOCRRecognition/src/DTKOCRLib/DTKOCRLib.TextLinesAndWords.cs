namespace DTKOCRLib {
    using System.Runtime;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Represents a line of text.
    ///             
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("DF1AF778-9786-467F-9E31-838BE913D0AF")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class TextLineClass : ITextLine, TextLine {
        
        /// <summary>
        /// Gets the bottom coordinate of the line.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        public extern int bottom {
            
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            get;
        }

        /// <summary>
        /// Gets the collection of characters contained in this text line.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        public extern CharacterCollection Characters {
            
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Gets the left coordinate of the line.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public extern int left {
            
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            get;
        }

        /// <summary>
        /// Gets the right coordinate of the line.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        public extern int right {
            
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            get;
        }

        /// <summary>
        /// Gets the text of the line.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public extern string Text {
            
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Gets the top coordinate of the line.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public extern int top {
            
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }
        
        /// <summary>
        /// Gets the collection of words in this line.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        public extern WordCollection Words {
            
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
    
    /// <summary>
    /// Collection of lines on a page.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("BADA039F-15C9-4487-96E2-10E72D41BFCF")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class TextLineCollectionClass : ITextLineCollection, TextLineCollection {
        
        /// <summary>
        /// Removes all items from the collection.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        public virtual extern void Clear();
        
        /// <summary>
        /// Gets the number of objects in the collection.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public extern int Count {
            
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            get;
        }
        
        /// <summary>
        /// Gets an item in the collection.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.IndexerNameAttribute("Item")]
        public extern TextLine this[int index] {
            
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
    
    /// <summary>
    /// Defines values for different text types.
    ///             
    /// </summary>
    public enum TextTypeEnum {
        
        TT_Normal = 0,
        
        TT_OCRA = 1,
        
        TT_OCRB = 2,
    }
    
    /// <summary>
    /// Represents a word on a page.
    ///             
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("B18AE6B5-B7D2-47AE-8C23-E5AAFD92A194")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class WordClass : IWord, Word {
        
        /// <summary>
        /// Gets the bottom coordinate of the word in pixels.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        public extern int bottom {
            
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            get;
        }

        /// <summary>
        /// Gets the characters of a word.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        public extern CharacterCollection Characters {
            
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Gets the left coordinate of the word in pixels.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public extern int left {
            
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            get;
        }

        /// <summary>
        /// Gets the right coordinate of the word in pixels.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        public extern int right {
            
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            get;
        }
        
        /// <summary>
        /// Gets the retrieved text.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public extern string Text {
            
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Gets the top coordinate of the word in pixels.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public extern int top {
            
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }
    }
    
    /// <summary>
    /// Collection of words.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("97EB7959-774D-4BD6-AF79-E686145EAAA4")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class WordCollectionClass : IWordCollection, WordCollection {
        
        /// <summary>
        /// Removes all items from the collection.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        public virtual extern void Clear();
        
        /// <summary>
        /// Gets the number of objects in the collection.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public extern int Count {
            
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            get;
        }
        
        /// <summary>
        /// Returns an item in the collection.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.IndexerNameAttribute("Item")]
        public extern Word this[int index] {
           
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
}
