Hello there, farmer! #speaker: Ava
Do you like living out here?
* [Yes, very much.]
    I knew you would. The soil here is good. #speaker: Ava
* [Not yet.]
    Give it time. Plant a few seeds and see. #speaker: Ava
- Come back and talk any time. #speaker: Ava
-> END
